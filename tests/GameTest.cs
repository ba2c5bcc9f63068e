using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's scene, time and settings are static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no saved settings, the first character and a device that cannot vibrate,
/// and plays the scenes that the example builds.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        SystemInfo.supportsVibration = false;
        CharactorSelect.selectedCharactor = Common.Define.CHARACTOR_NAMES[0];
    }

    protected static GroundController Ground() => GameObject.Find("GroundController").GetComponent<GroundController>();

    protected static GameController Game() => GameObject.Find("GameController").GetComponent<GameController>();

    /// <summary>
    /// The scene's spawned platforms, active or not, in the order they were made.
    /// </summary>
    protected static GameObject[] Platforms() =>
        Engine.Objects.Where(item => item.name.EndsWith("(Clone)") && (item.CompareTag("Ground") || item.CompareTag("GroundMove"))).ToArray();

    /// <summary>
    /// Runs until the given number of further platforms has spawned, and one frame more so that
    /// their Start has run.
    /// </summary>
    protected static void Spawn(int count) => Host.Run(count * Ground().waitTime + Host.FrameTime);

    /// <summary>
    /// A copy of a platform prefab at the given place, started and ready to be landed on.
    /// </summary>
    protected static GameObject Place(GameObject prefab, float x, float y)
    {
        GameObject platform = Object.Instantiate(prefab, new Vector3(x, y, 0), Quaternion.identity);
        Host.Run(Host.FrameTime);
        return platform;
    }
}
