/*
 * Plays one scripted run from start to end. It registers the scene builders, loads Title and
 * clicks through to Main, then turns each argument into a hold, a release and a landing, printing
 * what changed. The loop stops at the first fall or at a landing that leaves the player inactive;
 * a run that lands every jump is ended by a reported fall, and the result and the Title scene are
 * printed again.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays the game as the engine would: Title, then Main with one jump per argument ("R0.4" holds
/// the right half of the screen for 0.4 s), the game over, and Title again.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Host.Load("Title");
        PrintTitle();
        AppListButtonController[] appButtons = GameObject.Find("Content").GetComponentsInChildren<AppListButtonController>();
        foreach (AppListButtonController appButton in appButtons)
        {
            Console.WriteLine("App button: " + appButton.buttonImage.sprite.name);
        }
        // Indexing throws if the list made no buttons; only the first is clicked.
        appButtons[0].OnClick();
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().OnClickTapStart();

        Host.Begin();
        GameController game = GameObject.Find("GameController").GetComponent<GameController>();
        GameObject player = Host.Player();
        // 64 frames of 1/64 s pass before the first jump.
        Host.Run(1.0f);
        foreach (string arg in args)
        {
            bool right = arg.StartsWith("R");
            // Any argument that doesn't start with R holds the left half. The rest is parsed with
            // the invariant culture, so "R0.4" means 0.4 s whatever the machine's locale; an empty
            // argument throws in Substring.
            Host.Jump(right, float.Parse(arg.Substring(1), CultureInfo.InvariantCulture));
            float gage = GameObject.Find("HUD(Clone)").GetComponentsInChildren<CircleGageController>()[0].gageImage.fillAmount;
            Console.WriteLine("Jump {0}: gauge {1:F2}, facing {2}, velocity {3}", arg, gage,
                player.GetComponent<MyPlayerController>().lookingRight ? "right" : "left", player.GetComponent<Rigidbody2D>().velocity);
            GameObject platform = Host.Land();
            if (platform == null)
            {
                Console.WriteLine("Game over by falling: no platform on that side");
                break;
            }
            // Time runs on, so that platforms keep spawning and fading.
            Host.Run(1.0f);
            Console.WriteLine("Landed on {0} at {1}: floor {2}, camera {3}, boundary {4}, sound {5}", platform.name, platform.transform.position,
                game.GetScore(), GameObject.Find("MainCamera").transform.position, GameObject.Find("Boundary").transform.position,
                string.Join(",", platform.GetComponentsInChildren<AudioSource>()[0].played.ConvertAll(clip => clip.name)));
            // A landing that left the player inactive ends the run here.
            if (!player.activeSelf)
            {
                Console.WriteLine("Game over on spikes");
                break;
            }
        }
        // Every jump landed, so the game is ended with a reported fall.
        if (player.activeSelf)
        {
            Console.WriteLine("Game over by falling");
            Host.Fall();
        }
        // One frame lets the panel that the game end showed start and set its text before it is
        // read.
        Host.Run(Host.FrameTime);
        Console.WriteLine("Result: " + GameObject.Find("ResultPanel").GetComponent<Text>().text);
        Console.WriteLine("Saved high score: B{0}F", PlayerPrefs.GetFloat("MyHighScore"));

        GameObject.Find("ResultPanel").GetComponent<SceneLoader>().OnClickReturnHome();
        // This frame loads Title, so the print after it reads a freshly built title with the saved
        // high score.
        Host.Run(Host.FrameTime);
        PrintTitle();
    }

    static void PrintTitle()
    {
        Console.WriteLine("Title: high score {0}, particle size {1:F2}", GameObject.Find("HighScoreText").GetComponent<Text>().text,
            GameObject.Find("TitleFrame").GetComponent<ParticleSystem>().startSize);
    }
}
