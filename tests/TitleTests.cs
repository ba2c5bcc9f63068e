/*
 * Loads the Title scene through Host and checks how it seeds settings, shows the high score, sizes
 * its particles, lists apps and opens their store pages, and moves to Main and back.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleTests : GameTest
{
    static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    static AppListButtonController[] AppButtons() => GameObject.Find("Content").GetComponentsInChildren<AppListButtonController>();

    [Fact]
    public void TitleSeedsSettingsOnceAndShowsTheHighScore()
    {
        Host.Load("Title");
        // With no saved settings the score shows as 0 between "B" and "F".
        Assert.Equal("B0F", Text("HighScoreText"));
        Assert.False(GameObject.Find("GameCenterButton").GetComponent<Button>().interactable);
        Assert.NotNull(GameObject.Find("Fire_Orange_Living(Clone)"));
        // The -1 default would only come back if the key were missing, so a 0 here shows that the
        // load saved the count.
        Assert.Equal(0, PlayerPrefs.GetInt("MyPlayCount", -1));

        PlayerPrefs.SetFloat("MyPoint", 7);
        PlayerPrefs.SetFloat("MyHighScore", 12);
        Host.Load("Title");
        Assert.Equal("B12F", Text("HighScoreText"));
        // Reloading keeps the saved MyPoint of 7, so seeding only fills in keys that are missing.
        Assert.Equal(7, PlayerPrefs.GetFloat("MyPoint"));
    }

    [Fact]
    public void TitleParticlesGrowWithTheHighScoreUpToFive()
    {
        PlayerPrefs.SetFloat("MyHighScore", 80);
        Host.Load("Title");
        Assert.Equal(2.0f, GameObject.Find("TitleFrame").GetComponent<ParticleSystem>().startSize);

        PlayerPrefs.SetFloat("MyHighScore", 400);
        Host.Load("Title");
        // A high score of 80 gives a particle size of 2.0, and 400 gives 5.0, the largest.
        Assert.Equal(5.0f, GameObject.Find("TitleFrame").GetComponent<ParticleSystem>().startSize);
    }

    [Fact]
    public void AppListShowsEachAppAndOpensItsStorePage()
    {
        Host.Load("Title");
        Assert.Equal(Common.Define.APP_NAMES, AppButtons().Select(button => button.buttonImage.sprite.name));

        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        AppButtons()[1].OnClick();
        // OpenURL writes the address to the console, so output is captured around the click and
        // restored before asserting.
        Console.SetOut(console);
        // The second button opens the store id at the same index of APP_GOOGLE_PLAY_STORE_IDS.
        Assert.Contains("market://details?id=" + Common.Define.APP_GOOGLE_PLAY_STORE_IDS[1], output.ToString());
    }

    [Fact]
    public void AppWithNoIconGetsTheLockImage()
    {
        Host.Load("Title");
        AppButtons()[0].SetInformation("unknown", 0);
        // An app name with no icon shows the World_Lock sprite instead.
        Assert.Equal("World_Lock", AppButtons()[0].buttonImage.sprite.name);
    }

    [Fact]
    public void TapStartLoadsMainAndReturnHomeLoadsTitle()
    {
        Host.Load("Title");
        GameObject.Find("SceneLoader").GetComponent<SceneLoader>().OnClickTapStart();
        // The new scene only replaces the current one on the next frame, hence the run of one
        // frame before checking.
        Host.Run(Host.FrameTime);
        Assert.Equal("Main", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("Player"));

        Game().resultPanel.GetComponent<SceneLoader>().OnClickReturnHome();
        Host.Run(Host.FrameTime);
        Assert.Equal("Title", SceneManager.GetActiveScene().name);
        Assert.NotNull(GameObject.Find("HighScoreText"));
    }
}
