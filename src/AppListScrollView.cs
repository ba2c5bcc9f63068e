/*
 * Builds the app list once at start by cloning the button prefab once per app name. Each clone
 * gets its name and loop index, so the names and store IDs line up by position.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppListScrollView : MonoBehaviour
{
    [SerializeField] public RectTransform content; // インスペクタから設定可能

    [SerializeField] public GameObject appButton; // インスペクタから設定可能

    /// <summary>
    /// 開始
    /// </summary>
    void Start()
    {
        // アプリ一覧にあるアプリの数だけ設置
        for(int i = 0; i < Common.Define.APP_NAMES.Length; i++)
        { 
            GameObject button = Instantiate(appButton);

            // ボタンの下にくっつける
            button.transform.SetParent(content, false);

            // ボタンに値を渡す
            button.GetComponent<AppListButtonController>().SetInformation(Common.Define.APP_NAMES[i], i);
        }
    }
}
