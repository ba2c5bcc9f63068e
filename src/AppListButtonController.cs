/*
 * Shows an app's icon on a list button and, when the button is clicked, opens the Android market
 * page for the store ID at the index the button was given. SetInformation must run first to set
 * both the sprite and that index.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppListButtonController : MonoBehaviour
{
    [SerializeField] public Image buttonImage; // インスペクタから設定可能

    private int indexNum;

    /// <summary>
    /// 画像の設定
    /// </summary>
    /// <param name="name">アプリタイトル</param>
    public void SetInformation(string name, int index)
    {
        // 該当の画像を取得
        string path = "Textures/icon/AppList/" + name;
        // LoadAll returns every sprite under the path, and only the first is used; an empty array
        // means no icon matched the name.
        Sprite[] tex = Resources.LoadAll<Sprite>(path);

        // 読み込めた時は画像を設定
        if (tex.Length > 0)
        {
            buttonImage.sprite = tex[0];

        }
        // 間違った名前の時はロック画像
        else
        {
            tex = Resources.LoadAll<Sprite>("Charactor/World_Lock");
            buttonImage.sprite = tex[0];
        }

        //インデックス番号の格納
        indexNum = index;
    }

    /// <summary>
    /// クリック時にストアへ移動
    /// </summary>
    public void OnClick()
    {
        // indexNum stays at its default 0 until SetInformation runs, so an earlier click opens the
        // first store ID.
        Application.OpenURL(string.Format("market://details?id={0}", Common.Define.APP_GOOGLE_PLAY_STORE_IDS[indexNum]));
    }
}
