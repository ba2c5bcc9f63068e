/*
 * Sizes this object's particles by the saved high score, read once at start.
 */
using UnityEngine;

public class TitleFrame : MonoBehaviour
{
    private float highScore;
    public float particleSize;

    // Start is called before the first frame update
    void Start()
    {
        Initialize();
        // Example: a high score of 80 gives 2.0. A score of 0 gives the floor of 0.01, and scores
        // of 200 or more give the cap of 5.
        particleSize = Mathf.Clamp(highScore / 40.0f, 0.01f, 5.0f);
        GetComponent<ParticleSystem>().startSize = particleSize;
    }

    void Initialize()
    {
        highScore = PlayerPrefs.GetFloat("MyHighScore", 0.0f);
    }
}
