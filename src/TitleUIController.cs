/*
 * Prepares the title screen. It creates missing saved counters, shows the high score, disables the
 * game-center button and spawns a fire effect from Resources.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleUIController : MonoBehaviour
{
    private float highScore;
    public Button gameCenterButton;
    public Text highScoreText;
    public int maxPoint;

    // Start is called before the first frame update
    void Start()
    {
        // Nothing in this class turns the button back on.
        gameCenterButton.interactable = false;
        PointInitialize();
        HighScoreInitialize();

        Instantiate(Resources.Load("Prefabs/Fire/Fire_Orange_Living", typeof(GameObject)));
    }

    void PointInitialize()
    {
        // Defaults are written only when a key is absent, so existing saved values are never reset
        // here.
        if (!PlayerPrefs.HasKey("MyPoint"))
        {
            PlayerPrefs.SetFloat("MyPoint", 0.0f);
            PlayerPrefs.Save();
        }
        if (!PlayerPrefs.HasKey("MyPlayCount"))
        {
            PlayerPrefs.SetInt("MyPlayCount", 0);
            PlayerPrefs.Save();
        }
    }

    void HighScoreInitialize()
    {
        if (PlayerPrefs.HasKey("MyHighScore"))
        {
            highScore = PlayerPrefs.GetFloat("MyHighScore", 0.0f);
            // The float is concatenated directly into the label; for example, 12 becomes "B12F".
            highScoreText.text = "B" + highScore + "F";
        }
        else
        {
            PlayerPrefs.SetFloat("MyHighScore", 0.0f);
            PlayerPrefs.Save();
            highScoreText.text = "B0F";
        }
    }
}
