/*
 * Plays the Main scene through Host and checks the platform spawner, moving platforms, landing
 * effects, the jump gauge, the camera, the background, fading back to the pool, floor scoring, the
 * end of a game and the character light. The helpers at the top read scene state that the tests
 * assert on, some of it private, which Flag reads by reflection. Each test starts from Host.Begin,
 * or from settings seeded just before it, and advances time only through Host.Run, Host.Jump and
 * the other Host calls, so the asserted values depend on the frame time and on the order of those
 * calls.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainTests : GameTest
{
    /// <summary>
    /// Spawned platforms sitting inactive in the pool are not counted, so this rises by one for
    /// each platform that is showing.
    /// </summary>
    static int ActiveCount() => Platforms().Count(item => item.activeSelf);

    /// <summary>
    /// GetField gives null for a misspelled or renamed field, and GetValue on that then throws, so
    /// a renamed flag fails every test that reads it.
    /// </summary>
    static bool Flag(string name) => (bool)typeof(GroundController).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Ground());

    static float Alpha(GameObject platform) => platform.GetComponent<SpriteRenderer>().color.a;

    /// <summary>
    /// Throws IndexOutOfRangeException if neither the object nor any child has an AudioSource.
    /// </summary>
    static AudioSource Sound(GameObject item) => item.GetComponentsInChildren<AudioSource>()[0];

    static Vector2 Velocity() => Host.Player().GetComponent<Rigidbody2D>().velocity;

    /// <summary>
    /// Find skips inactive objects, so this only works while the HUD is showing; once it hides,
    /// Find gives null and the call throws.
    /// </summary>
    static CircleGageController Gage() => GameObject.Find("HUD(Clone)").GetComponentsInChildren<CircleGageController>()[0];

    [Fact]
    public void PlatformsSpawnOneLowerEachWaitTimeFromThePool()
    {
        Host.Begin();
        float lastY = Ground().curSpawnPosition.y;
        for (int i = 1; i <= 12; i++)
        {
            Host.Run(Ground().waitTime);
            Assert.Equal(i, ActiveCount());
            Assert.True(Ground().curSpawnPosition.y < lastY);
            Assert.InRange(Ground().curSpawnPosition.x, -3, 3);
            lastY = Ground().curSpawnPosition.y;
        }
        // Ten come from the pool; with the flags off, the ones made after it are plain.
        Assert.Equal(12, Platforms().Length);
        Assert.All(Platforms().Skip(10), item => Assert.Contains(item.name, new[] { "GroundFloorLarge(Clone)", "GroundFloorMini(Clone)" }));
    }

    [Fact]
    public void SpawnStepsInwardAtAnEdgeAndStaysWithinThree()
    {
        Host.Begin();
        foreach (float edge in new[] { 3.0f, -3.0f })
        {
            Ground().curSpawnPosition = new Vector3(edge, Ground().curSpawnPosition.y, 0);
            Host.Run(Ground().waitTime);
            // Multiplying by the edge's sign folds both cases into one range: from x = 3 the next
            // x must be in 0..1, and from x = -3 it must be in -1..0.
            Assert.InRange(Ground().curSpawnPosition.x * Mathf.Sign(edge), 0, 1);
        }
        for (int i = 0; i < 20; i++)
        {
            // The spawn point is forced back to 2 before each of the 20 spawns, so any step that
            // pushed it past 3 would show up here.
            Ground().curSpawnPosition = new Vector3(2, Ground().curSpawnPosition.y, 0);
            Host.Run(Ground().waitTime);
            Assert.InRange(Ground().curSpawnPosition.x, -3, 3);
        }
    }

    [Fact]
    public void SpawnStopsAndResumesTheSameLoop()
    {
        Host.Begin();
        Spawn(1);
        Ground().SpawnStop();
        // GetSpawnStatus reads true while spawning is stopped and false once it runs again.
        Assert.True(Ground().GetSpawnStatus());
        // A whole second passes, longer than waitTime, with the count held at the single platform
        // spawned before the stop.
        Host.Run(1.0f);
        Assert.Equal(1, ActiveCount());

        Ground().SpawnReStart();
        Assert.False(Ground().GetSpawnStatus());
        Host.Run(Ground().waitTime);
        int resumed = ActiveCount();
        Assert.True(resumed > 1);
        Ground().SpawnStop();
        Host.Run(1.0f);
        Assert.Equal(resumed, ActiveCount());

        Ground().groundStart.SetActive(false);
        // The start platform was deactivated first, so these asserts show that the restart both
        // reactivates it and moves it to y = -5.
        Ground().SpawnGroundReStart(new Vector3(1, -5, 0));
        Assert.True(Ground().groundStart.activeSelf);
        Assert.Equal(-5, Ground().groundStart.transform.position.y);
    }

    [Fact]
    public void MovingPlatformTurnsAtTheEnd()
    {
        Host.Begin();
        GameObject platform = Place(Ground().groundFloorSmallMove, 2.5f, -3);
        // Place has already run one frame of the 16 that reach the end.
        Host.Run(0.25f - Host.FrameTime);
        // 16 frames making 0.25 s gives a frame time of 1/64 s; moving 0.5 in that time is 2 units
        // a second, so 2.5 reaches 3.0, then comes back to 2.5 over the next 0.25 s.
        Assert.Equal(3.0f, platform.transform.position.x);
        Host.Run(0.25f);
        Assert.Equal(2.5f, platform.transform.position.x);
    }

    [Fact]
    public void LandingPlaysTheGroundSoundExceptOnAFakePlatform()
    {
        Host.Begin();
        Spawn(2);
        Host.LandOn(Platforms()[0]);
        // Single also checks that one landing plays exactly one sound.
        Assert.Equal("landing", Sound(Platforms()[0]).played.Single().name);

        Platforms()[1].layer = LayerMask.NameToLayer("GroundFake");
        Host.LandOn(Platforms()[1]);
        Assert.Empty(Sound(Platforms()[1]).played);
    }

    [Fact]
    public void HoldingFillsTheGaugeAndReleasingJumps()
    {
        Host.Begin();
        GameObject player = Host.Player();
        // A press on the left quarter of the screen turns the player to face left, as the
        // lookingRight assert shows.
        Engine.Press(new Vector3(Screen.width * 0.25f, 100, 0));
        Host.Run(0.5f);
        CircleGageController gage = Gage();
        // Half a second of holding leaves the gauge between 0.4 and 0.5, so it fills at just under
        // one per second.
        Assert.InRange(gage.gageImage.fillAmount, 0.4f, 0.5f);
        Assert.False(player.GetComponent<MyPlayerController>().lookingRight);

        Engine.Release();
        Host.Run(2 * Host.FrameTime);
        Assert.Equal("jump", player.GetComponent<AudioSource>().played.Single().name);
        // The horizontal speed is -300 × fill × 0.02 and the vertical speed is 6: a fill of 0.45
        // would give (-2.7, 6), the sign coming from facing left.
        Assert.Equal(new Vector2(-300 * gage.gageImage.fillAmount * 0.02f, 6), Velocity());

        Host.Run(0.1f);
        Assert.NotNull(GameObject.Find("HUD(Clone)"));
        Host.Run(0.2f);
        // The HUD is still up 0.1 s after the jump and gone by 0.3 s, and hiding it sets the gauge
        // back to 0.
        Assert.Null(GameObject.Find("HUD(Clone)"));
        Assert.Equal(0, gage.gageImage.fillAmount);
    }

    [Fact]
    public void GaugeStartsAgainWhenFullAndAnEmptyOneStillPushesAFifth()
    {
        Host.Begin();
        Host.Jump(false, Host.FrameTime);
        // A one-frame hold still jumps as if the gauge were at 0.2: -300 × 0.2 × 0.02 = -1.2
        // across, 6 up.
        Assert.Equal(new Vector2(-300 * 0.2f * 0.02f, 6), Velocity());

        // The first jump's HUD hides before the next press.
        Host.Run(0.25f);
        Host.LandOn(Place(Ground().groundFloorLarge, -2, -2));
        // Holding for 1.25 s fills past full, and since the fill then lies between 0.2 and 0.5 the
        // gauge has started again rather than stopping at 1.
        Host.Jump(true, 1.25f);
        float fill = Gage().gageImage.fillAmount;
        Assert.InRange(fill, 0.2f, 0.5f);
        Assert.True(Host.Player().GetComponent<MyPlayerController>().lookingRight);
        Assert.Equal(new Vector2(300 * fill * 0.02f, 6), Velocity());
    }

    [Fact]
    public void LandingGroundsThePlayerAndItRidesAMovingPlatform()
    {
        SystemInfo.supportsVibration = true;
        int vibrations = Handheld.vibrations;
        Host.Begin();
        GameObject player = Host.Player();
        Host.Jump(true, 0.3f);
        GameObject platform = Place(Ground().groundFloorSmallMove, 1, -2);
        Host.LandOn(platform);
        Assert.Equal(Vector2.zero, Velocity());
        Assert.False(player.GetComponent<Animator>().GetBool("Jumping"));
        Assert.Equal(player.transform.position.y, GameObject.Find("Boundary").transform.position.y);
        Assert.Equal(2, Engine.Objects.Count(item => item.name == "Cloud(Clone)"));
        // Vibration is switched on before Begin, and the count rises by two over the run from
        // Begin to this landing.
        Assert.Equal(vibrations + 2, Handheld.vibrations);

        Host.Run(0.25f);
        Assert.NotEqual(1, platform.transform.position.x);
        // The platform has moved away from x = 1, and the player's x matches it, so the player is
        // carried along.
        Assert.Equal(platform.transform.position.x, player.transform.position.x);

        Engine.Press(new Vector3(Screen.width * 0.75f, 100, 0));
        Host.Run(Host.FrameTime);
        // After landing, a press on the right half brings the HUD back, so the player can charge
        // another jump.
        Assert.NotNull(GameObject.Find("HUD(Clone)"));
    }

    [Fact]
    public void CameraFollowsThePlayerWithXClamped()
    {
        Host.Begin();
        Host.LandOn(Place(Ground().groundFloorLarge, 3, -2));
        Host.Run(Host.FrameTime);
        // The player lands at x = 3 but the camera stops at 1.5, while y follows the player to -2
        // and z stays at -10.
        Assert.Equal(new Vector3(1.5f, -2, -10), GameObject.Find("MainCamera").transform.position);
    }

    [Fact]
    public void BackgroundMovesDownOnlyForThePlayer()
    {
        Host.Begin();
        GameObject background = GameObject.Find("Background0");
        // The message comes from the start platform's collider rather than the player's, so the
        // background stays at 0.
        background.SendMessage("OnTriggerEnter2D", GameObject.Find("GroundStart").GetComponent<Collider2D>());
        Assert.Equal(0, background.transform.position.y);

        Host.LandOn(Place(Ground().groundFloorLarge, 0, -2));
        // Landing the player on a platform at y = -2 moves the background down to -26.
        Assert.Equal(-26, background.transform.position.y);
    }

    [Fact]
    public void LeftPlatformFadesBackToThePoolAndIsReusedOpaque()
    {
        Host.Begin();
        Spawn(2);
        GameObject first = Platforms()[0];
        Host.LandOn(first);
        Host.LandOn(Platforms()[1]);
        Host.Run(0.25f);
        Assert.True(first.activeSelf);
        // Halfway through the fade the alpha is near 0.5; by 0.5 s the platform is inactive again.
        Assert.InRange(Alpha(first), 0.4f, 0.6f);
        Host.Run(0.25f);
        Assert.False(first.activeSelf);

        // Another platform spawned meanwhile; the next spawn takes the first inactive one.
        Spawn(1);
        Assert.True(first.activeSelf);
        // A platform taken back from the pool shows fully opaque, not at the alpha it had faded
        // to.
        Assert.Equal(1, Alpha(first));
    }

    [Fact]
    public void FloorsCountFromLandingsAndRaiseTheDifficulty()
    {
        Host.Begin();
        // The thresholds are lowered to one and two floors so that two landings are enough to
        // switch on every difficulty flag.
        Game().needleFloor = 1;
        Game().fastMoveFloor = 2;
        Host.LandOn(Place(Ground().groundFloorLarge, 2, -2));
        Host.Run(Host.FrameTime);
        Assert.Equal(1, Game().GetScore());
        Assert.True(Flag("isGroundNeedle") && Flag("isGroundMove"));
        Assert.False(Flag("isGroundFastMove"));

        // Less than half a small step lower is the same floor.
        Host.LandOn(Place(Ground().groundFloorLarge, 0, -2.5f));
        Assert.Equal(1, Game().GetScore());
        Host.LandOn(Place(Ground().groundFloorLarge, 2, -4));
        Host.Run(Host.FrameTime);
        Assert.Equal(2, Game().GetScore());
        Assert.True(Flag("isGroundFastMove"));

        // With every flag on, the platforms made after the pool's ten and the three placed here
        // have spikes or move.
        Spawn(12);
        // 3 placed platforms plus 12 spawns make 15; skipping 13 leaves the last two made.
        Assert.Equal(15, Platforms().Length);
        Assert.All(Platforms().Skip(13), item => Assert.True(item.name.Contains("Needle") || item.name.Contains("Move")));
    }

    [Fact]
    public void FallingEndsTheGameAndSavesTheScore()
    {
        PlayerPrefs.SetFloat("MyPoint", 10);
        PlayerPrefs.SetInt("MyPlayCount", 2);
        Host.Begin();
        Host.LandOn(Place(Ground().groundFloorLarge, 2, -2));
        Host.Run(Host.FrameTime);
        Host.Fall();
        Assert.False(Host.Player().activeSelf);
        Assert.True(Ground().GetSpawnStatus());
        Assert.Equal(1, PlayerPrefs.GetFloat("MyHighScore"));
        Assert.Equal(11, PlayerPrefs.GetFloat("MyPoint"));
        // One floor reached: the high score becomes 1, MyPoint goes from 10 to 11, and the play
        // count goes from 2 to 3.
        Assert.Equal(3, PlayerPrefs.GetInt("MyPlayCount"));

        Host.Run(Host.FrameTime);
        // The result text is set a frame after the fall and must be one of the lines of
        // message.txt.
        string[] messages = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Resources", "message.txt"));
        Assert.Contains(Game().resultPanel.GetComponent<Text>().text, messages);
    }

    [Fact]
    public void ALowerScoreKeepsTheHighScoreAndASecondGameEndDoesNothing()
    {
        PlayerPrefs.SetFloat("MyHighScore", 5);
        Host.Begin();
        Host.Fall();
        Game().GameEnd();
        Assert.Equal(5, PlayerPrefs.GetFloat("MyHighScore"));
        // A score of 0 leaves the saved 5 in place, and the play count of 1 shows that the second
        // GameEnd added nothing.
        Assert.Equal(1, PlayerPrefs.GetInt("MyPlayCount"));
    }

    [Fact]
    public void SpikesExplodeAndEndTheGame()
    {
        Host.Begin();
        Spawn(5);
        GameObject spiked = Platforms()[4];
        // The fifth spawned platform carries spikes, since it has at least one Needle.
        Assert.NotEmpty(spiked.GetComponentsInChildren<Needle>());
        Host.LandOn(spiked);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
        Assert.False(Host.Player().activeSelf);
        Assert.True(Ground().GetSpawnStatus());
        Assert.Equal(1, PlayerPrefs.GetInt("MyPlayCount"));
    }

    [Fact]
    public void LightTakesTheSelectedCharactersColour()
    {
        CharactorSelect.selectedCharactor = Common.Define.CHARACTOR_NAMES[1];
        Host.Begin();
        // Character index 1 gives a light of (30, 80, 80) out of 255 with full alpha.
        Assert.Equal(new Color(30 / 255.0f, 80 / 255.0f, 80 / 255.0f, 1), GameObject.Find("CharactorLight").GetComponent<Light>().color);
    }
}
