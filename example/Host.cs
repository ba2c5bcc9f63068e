using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The engine's part while the game runs: frames of input, and the contacts that its physics would
/// report when the player lands, leaves a platform or falls.
/// </summary>
public static class Host
{
    /// <summary>
    /// One frame: 1/64 s, which float time adds up without rounding.
    /// </summary>
    public const float FrameTime = 1.0f / 64;

    private static GameObject standingOn;

    /// <summary>
    /// Loads a scene and runs its first frame.
    /// </summary>
    public static void Load(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
        Run(FrameTime);
    }

    /// <summary>
    /// Runs frames for the given time; each frame the player stands on a moving platform, the
    /// player is told so.
    /// </summary>
    public static void Run(float seconds)
    {
        for (int frame = (int)System.Math.Round(seconds / FrameTime); frame > 0; frame--)
        {
            Engine.Frame(FrameTime);
            if (standingOn != null && standingOn.CompareTag("GroundMove") && Player().activeSelf)
            {
                Player().SendMessage("OnCollisionStay2D", new Collision2D(standingOn));
            }
        }
    }

    /// <summary>
    /// Starts Main: its first frame runs, and the player lands on the start platform.
    /// </summary>
    public static void Begin()
    {
        Load("Main");
        standingOn = null;
        LandOn(GameObject.Find("GroundStart"));
    }

    /// <summary>
    /// Holds the right or left half of the screen for the given seconds, lets go, and runs the
    /// physics step that applies the jump.
    /// </summary>
    public static void Jump(bool right, float seconds)
    {
        Engine.Press(new Vector3(Screen.width * (right ? 0.75f : 0.25f), Screen.height * 0.5f, 0));
        Run(seconds);
        Engine.Release();
        Run(2 * FrameTime);
    }

    /// <summary>
    /// Sets the player down on the highest active platform below it on the side that it faces, or
    /// lets it fall when there is none.
    /// </summary>
    /// <returns>The platform landed on, or null after a fall</returns>
    public static GameObject Land()
    {
        Vector3 position = Player().transform.position;
        bool right = Player().GetComponent<MyPlayerController>().lookingRight;
        GameObject target = null;
        foreach (string tag in new[] { "Ground", "GroundMove" })
        {
            foreach (GameObject platform in GameObject.FindGameObjectsWithTag(tag))
            {
                Vector3 place = platform.transform.position;
                bool onSide = right ? place.x > position.x : place.x < position.x;
                if (onSide && place.y < position.y - 1.0f && (target == null || place.y > target.transform.position.y))
                {
                    target = platform;
                }
            }
        }
        if (target == null)
        {
            Fall();
        }
        else
        {
            LandOn(target);
        }
        return target;
    }

    /// <summary>
    /// Reports a landing on the platform: the exit from the one left, the player's collision, the
    /// platform's triggers, and any background that the player is now below.
    /// </summary>
    public static void LandOn(GameObject platform)
    {
        GameObject player = Player();
        Leave(player);
        player.transform.position = platform.transform.position + new Vector3(0, 0.5f, 0);
        standingOn = platform;
        player.SendMessage("OnCollisionEnter2D", new Collision2D(platform));
        Collider2D collider = player.GetComponent<Collider2D>();
        foreach (GroundSE sound in platform.GetComponentsInChildren<GroundSE>())
        {
            sound.gameObject.SendMessage("OnTriggerEnter2D", collider);
        }
        foreach (Needle needle in platform.GetComponentsInChildren<Needle>())
        {
            needle.gameObject.SendMessage("OnTriggerEnter2D", collider);
        }
        foreach (GameObject background in GameObject.FindGameObjectsWithTag("Background"))
        {
            if (player.transform.position.y < background.transform.position.y)
            {
                background.SendMessage("OnTriggerEnter2D", collider);
            }
        }
    }

    /// <summary>
    /// The player leaves its platform and drops out of the boundary.
    /// </summary>
    public static void Fall()
    {
        GameObject player = Player();
        Leave(player);
        GameObject.Find("Boundary").SendMessage("OnTriggerExit2D", player.GetComponent<Collider2D>());
    }

    static void Leave(GameObject player)
    {
        if (standingOn != null)
        {
            standingOn.SendMessage("OnCollisionExit2D", new Collision2D(player));
            standingOn = null;
        }
    }

    /// <summary>
    /// The scene's player, hidden or not.
    /// </summary>
    public static GameObject Player()
    {
        return Engine.Objects.First(item => item.CompareTag("Player"));
    }
}
