/*
 * Tints a light once, at start, according to the character name stored in
 * CharactorSelect.selectedCharactor. The name is compared against the twelve entries of
 * Common.Define.CHARACTOR_NAMES, and each entry has its own fixed colour.
 */
using UnityEngine;

public class LightController : MonoBehaviour
{
    public Light charactorLight;

    // Start is called before the first frame update
    void Start()
    {
        SetLightColor();
    }

    /// <summary>
    /// ライトの色を設定
    /// </summary>
    private void SetLightColor()
    {
        // The twelve tests are separate ifs, not an else-if chain, so every comparison runs. If
        // the name matches no entry, the light keeps the colour it already had. Each channel is
        // written as a 0–255 value divided by 255 to fit Unity's 0–1 range; for example, 80 /
        // 255.0f ≈ 0.31 and 30 / 255.0f ≈ 0.12. Alpha is always 1.
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[0])
        {
            charactorLight.color = new Color(80 / 255.0f, 60 / 255.0f, 30 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[1])
        {
            charactorLight.color = new Color(30 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[2])
        {
            charactorLight.color = new Color(40 / 255.0f, 30 / 255.0f, 80 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[3])
        {
            charactorLight.color = new Color(80 / 255.0f, 30 / 255.0f, 30 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[4])
        {
            // Entries 4, 9 and 11 all use the same grey, 100/255 ≈ 0.39 on every channel.
            charactorLight.color = new Color(100 / 255.0f, 100 / 255.0f, 100 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[5])
        {
            charactorLight.color = new Color(30 / 255.0f, 50 / 255.0f, 80 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[6])
        {
            charactorLight.color = new Color(30 / 255.0f, 80 / 255.0f, 30 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[7])
        {
            charactorLight.color = new Color(80 / 255.0f, 30 / 255.0f, 80 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[8])
        {
            charactorLight.color = new Color(60 / 255.0f, 30 / 255.0f, 80 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[9])
        {
            charactorLight.color = new Color(100 / 255.0f, 100 / 255.0f, 100 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[10])
        {
            charactorLight.color = new Color(100 / 255.0f, 100 / 255.0f, 20 / 255.0f, 1);
        }
        if (CharactorSelect.selectedCharactor == Common.Define.CHARACTOR_NAMES[11])
        {
            charactorLight.color = new Color(100 / 255.0f, 100 / 255.0f, 100 / 255.0f, 1);
        }
    }
}
