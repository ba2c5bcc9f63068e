/*
 * Builds the objects of the Title and Main scenes and wires their inspector fields, so that
 * Engine.Frame can call a builder whenever a scene is loaded. Templates that the game copies are
 * made as ordinary objects and then taken out of the frame loop by Prefab, children included, so
 * only their copies run. Main's values set the game's pace: the floors at which hazards start,
 * step heights, the platform range and the gauge speed.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The Title and Main scenes, built as the engine's scene files would hold them: the objects, their
/// inspector fields, tags and layers. The example's only setup; the tests reuse it.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Registers both builders with the stand-in, under the names that SceneLoader loads.
    /// </summary>
    public static void Register()
    {
        // Engine.Frame clears all objects before calling a builder, so each load starts from new
        // objects.
        Engine.RegisterScene("Title", BuildTitle);
        Engine.RegisterScene("Main", BuildMain);
    }

    /// <summary>
    /// Title holds the title UI, its particle frame, an app list with its button template, and a
    /// SceneLoader.
    /// </summary>
    static void BuildTitle()
    {
        TitleUIController title = new GameObject("TitleUI").AddComponent<TitleUIController>();
        title.gameCenterButton = new GameObject("GameCenterButton").AddComponent<Button>();
        title.highScoreText = new GameObject("HighScoreText").AddComponent<Text>();
        GameObject frame = new GameObject("TitleFrame");
        frame.AddComponent<ParticleSystem>();
        frame.AddComponent<TitleFrame>();

        GameObject appButton = new GameObject("AppButton");
        // The Image on the button's own object doubles as its buttonImage, whose sprite name
        // Program prints.
        appButton.AddComponent<AppListButtonController>().buttonImage = appButton.AddComponent<Image>();
        // Out of the loop, this template never gets Start or Update; only copies placed under
        // Content do.
        Engine.MarkPrefab(appButton);
        AppListScrollView appList = new GameObject("AppList").AddComponent<AppListScrollView>();
        appList.content = new GameObject("Content").AddComponent<RectTransform>();
        appList.appButton = appButton;

        new GameObject("SceneLoader").AddComponent<SceneLoader>();
    }

    static void BuildMain()
    {
        GameObject game = new GameObject("GameController");
        GameController gameController = game.AddComponent<GameController>();
        // CountFloor turns on spikes and moving platforms at floor 5 and fast movement at floor
        // 10; floors 1 to 4 have neither.
        gameController.needleFloor = 5;
        gameController.fastMoveFloor = 10;

        // One Explosion template is shared by all four spiked platforms.
        GameObject explosion = Prefab("Explosion");
        GroundController ground = new GameObject("GroundController").AddComponent<GroundController>();
        ground.gameController = game;
        // The start platform stays in the scene, unlike the others, so Host.Begin can find it by
        // name; its tag GroundStart keeps Host.Land from ever choosing it.
        ground.groundStart = Platform("GroundStart", "GroundStart", 0, null);
        ground.groundFloorLarge = Prefab(Platform("GroundFloorLarge", "Ground", 0, null));
        ground.groundFloorMini = Prefab(Platform("GroundFloorMini", "Ground", 0, null));
        ground.groundFloorLargeMove = Prefab(Platform("GroundFloorLargeMove", "GroundMove", 1, null));
        ground.groundFloorSmallMove = Prefab(Platform("GroundFloorSmallMove", "GroundMove", 2, null));
        // The last letter of the name, R or L, places the needle at x 0.5 or -0.5.
        ground.groundFloorLargeNeedleR = Prefab(Platform("GroundFloorLargeNeedleR", "Ground", 0, explosion));
        ground.groundFloorLargeNeedleL = Prefab(Platform("GroundFloorLargeNeedleL", "Ground", 0, explosion));
        ground.groundFloorSmallNeedleR = Prefab(Platform("GroundFloorSmallNeedleR", "Ground", 0, explosion));
        ground.groundFloorSmallNeedleL = Prefab(Platform("GroundFloorSmallNeedleL", "Ground", 0, explosion));
        ground.verticalDelta = 2.0f;
        // CountFloor counts a landing at least 1.5 * 0.5 = 0.75 lower than the last floor, so a
        // drop of 1.5 counts but one of 0.5 doesn't.
        ground.verticalDeltaMini = 1.5f;
        ground.maxHorizontal = 3.0f;
        ground.minHorizontal = -3.0f;
        ground.waitTime = 0.5f;
        gameController.groundController = ground;

        GameObject hud = new GameObject("HUD");
        GameObject gage = new GameObject("CircleGage");
        gage.transform.SetParent(hud.transform);
        CircleGageController gageController = gage.AddComponent<CircleGageController>();
        gageController.gageImage = gage.AddComponent<Image>();
        // At 1/64 s a frame the fill rises by 1/64 each Update, so a 0.4 s hold reads about 0.4;
        // past 1 it starts again from 0.
        gageController.loopTime = 1.0f;

        GameObject player = new GameObject("Player") { tag = "Player" };
        // Half a unit up, the height Host.LandOn gives above a platform at the origin.
        player.transform.position = new Vector3(0, 0.5f, 0);
        MyPlayerController playerController = player.AddComponent<MyPlayerController>();
        // The gauge was parented first, so MarkPrefab walks it with the HUD and it leaves the
        // loop; Program later finds the copy as "HUD(Clone)".
        playerController.HUD = Prefab(hud);
        playerController.clound = Prefab("Cloud");
        playerController.jumpForce = 300.0f;
        playerController.OnLongClick = new UnityEvent();
        playerController.OnLongClick.AddListener(player.AddComponent<MyEvent>().OnLongClick);
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Animator>();
        player.AddComponent<AudioSource>().clip = new AudioClip { name = "jump" };
        player.AddComponent<Collider2D>();
        gameController.player = player;

        GameObject mainCamera = new GameObject("MainCamera");
        mainCamera.transform.position = new Vector3(0, 0, -10);
        MainCameraController cameraController = mainCamera.AddComponent<MainCameraController>();
        cameraController.maxHorizontal = 1.5f;
        cameraController.minHorizontal = -1.5f;
        gameController.mainCamera = mainCamera;

        GameObject boundary = new GameObject("Boundary");
        // GameController.Start takes the boundary's height as the last floor, so counting begins
        // at the player's start height.
        boundary.transform.position = player.transform.position;
        Boundary boundaryTrigger = boundary.AddComponent<Boundary>();
        // A [SerializeField] private field, which the scene file sets.
        typeof(Boundary).GetField("gameController", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(boundaryTrigger, game);
        gameController.boundary = boundary;

        for (int i = 0; i < 2; i++)
        {
            GameObject background = new GameObject("Background" + i) { tag = "Background" };
            // Backgrounds sit at y 0 and -13; Host.LandOn triggers each one above the player, so a
            // landing at y -14 triggers both and one at y -5 only Background0.
            background.transform.position = new Vector3(0, -13.0f * i, 10);
            background.AddComponent<BackgroundController>();
        }

        GameObject light = new GameObject("CharactorLight");
        light.AddComponent<LightController>().charactorLight = light.AddComponent<Light>();

        GameObject resultPanel = new GameObject("ResultPanel");
        resultPanel.AddComponent<ResultMessage>().text = resultPanel.AddComponent<Text>();
        // Program calls OnClickReturnHome on this SceneLoader to go back to Title.
        resultPanel.AddComponent<SceneLoader>();
        gameController.resultPanel = resultPanel;
    }

    /// <summary>
    /// A platform: a SpriteRenderer, a Collider2D and a FadeOut, a child with the landing sound, a
    /// GroundMove bounded at -3 and 3 for tag GroundMove, and a child with a Needle when it has an
    /// explosion.
    /// </summary>
    static GameObject Platform(string name, string tag, float moveSpeed, GameObject explosion)
    {
        GameObject platform = new GameObject(name) { tag = tag };
        platform.AddComponent<SpriteRenderer>();
        platform.AddComponent<Collider2D>();
        platform.AddComponent<FadeOut>().fadeTime = 0.5f;
        // Only GroundMove platforms get the mover; for Ground tags the speed argument goes unused.
        if (tag == "GroundMove")
        {
            GroundMove move = platform.AddComponent<GroundMove>();
            move.leftMaxAmp = -3.0f;
            move.rightMaxAmp = 3.0f;
            move.moveSpeed = moveSpeed;
        }
        // Host.LandOn triggers this child on landing, and as the platform itself has no
        // AudioSource, Program's first AudioSource under a platform is this one.
        GameObject sound = new GameObject("GroundSE");
        sound.transform.SetParent(platform.transform);
        sound.AddComponent<AudioSource>();
        sound.AddComponent<GroundSE>().audioClip = new AudioClip { name = "landing" };
        if (explosion != null)
        {
            GameObject needle = new GameObject("Needle");
            needle.transform.SetParent(platform.transform);
            needle.transform.position = new Vector3(name.EndsWith("R") ? 0.5f : -0.5f, 0.2f, 0);
            needle.AddComponent<Needle>().explosion = explosion;
        }
        return platform;
    }

    static GameObject Prefab(string name)
    {
        // An empty object that serves only as a template, such as Explosion or Cloud.
        return Prefab(new GameObject(name));
    }

    static GameObject Prefab(GameObject prefab)
    {
        // Returning the same object lets a template be made and assigned in one expression.
        Engine.MarkPrefab(prefab);
        return prefab;
    }
}
