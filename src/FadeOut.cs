using System.Collections;
using UnityEngine;

/// <summary>
/// Fades a platform out once the player has left it, then deactivates it, which hands it back to
/// GroundController's pool.
/// </summary>
public class FadeOut : MonoBehaviour
{
    /// <summary>
    /// Seconds from opaque to transparent.
    /// </summary>
    public float fadeTime;

    private GameObject gameController;

    public void SetGameController(GameObject obj)
    {
        gameController = obj;
    }

    public GameObject GetGameController()
    {
        return gameController;
    }

    /// <summary>
    /// Makes a pooled platform opaque again before it is reused; its Start may never have run.
    /// </summary>
    public void InitialGroundObject()
    {
        SetAlpha(1.0f);
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            StartCoroutine("Fade");
        }
    }

    IEnumerator Fade()
    {
        for (float time = 0.0f; time < fadeTime; time += Time.deltaTime)
        {
            SetAlpha(1.0f - time / fadeTime);
            yield return null;
        }
        SetAlpha(0.0f);
        gameObject.SetActive(false);
    }

    void SetAlpha(float alpha)
    {
        SpriteRenderer sprite = GetComponent<SpriteRenderer>();
        Color color = sprite.color;
        color.a = alpha;
        sprite.color = color;
    }
}
