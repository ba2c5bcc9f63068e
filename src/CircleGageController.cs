using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The round jump gauge: it fills while the screen is held and starts again from 0 when full.
/// </summary>
public class CircleGageController : MonoBehaviour
{
    public Image gageImage;

    /// <summary>
    /// Seconds that the gauge takes to fill from 0 to 1.
    /// </summary>
    public float loopTime;

    private bool isLoop = false;

    void Update()
    {
        if (isLoop)
        {
            if (gageImage.fillAmount >= 1.0f)
            {
                gageImage.fillAmount = 0.0f;
            }
            else
            {
                gageImage.fillAmount += Time.deltaTime / loopTime;
            }
        }
    }

    /// <summary>
    /// Fills the gauge from 0, over and over, until LoopStop.
    /// </summary>
    public void LoopStart()
    {
        Init();
        isLoop = true;
    }

    /// <summary>
    /// Stops the gauge.
    /// </summary>
    /// <returns>The fill when it stopped, 0..1</returns>
    public float LoopStop()
    {
        isLoop = false;
        return gageImage.fillAmount;
    }

    /// <summary>
    /// Empties the gauge.
    /// </summary>
    public void Init()
    {
        gageImage.fillAmount = 0.0f;
    }
}
