using UnityEngine;

/// <summary>
/// The Main scene's game flow: hands the player and the boundary on, counts the floors, raises the
/// difficulty with depth and ends the game.
/// </summary>
public class GameController : MonoBehaviour
{
    public GameObject player;
    public GameObject boundary;
    public GameObject mainCamera;
    public GroundController groundController;
    public GameObject resultPanel;

    /// <summary>
    /// From this floor on, spiked and moving platforms are made.
    /// </summary>
    public int needleFloor;

    /// <summary>
    /// From this floor on, small platforms move and carry spikes too.
    /// </summary>
    public int fastMoveFloor;

    private int score = 0;
    private float lastFloorY;

    void Start()
    {
        mainCamera.GetComponent<MainCameraController>().SetPlayerObject(player);
        player.GetComponent<MyPlayerController>().SetBoundary(boundary);
        groundController.SetHorizontalDelta();
        resultPanel.SetActive(false);
        lastFloorY = boundary.transform.position.y;
    }

    void Update()
    {
        CountFloor();
    }

    /// <summary>
    /// MyPlayerController moves the boundary to each landing's height; a landing at least half a
    /// small step lower than the last counted floor is one floor more.
    /// </summary>
    void CountFloor()
    {
        if (lastFloorY - boundary.transform.position.y >= groundController.verticalDeltaMini * 0.5f)
        {
            lastFloorY = boundary.transform.position.y;
            score++;
            if (score >= needleFloor)
            {
                groundController.SetGroundNeedle(true);
                groundController.SetGroundMove(true);
            }
            if (score >= fastMoveFloor)
            {
                groundController.SetGroundFastMove(true);
            }
        }
    }

    /// <summary>
    /// The floors reached in this run.
    /// </summary>
    public int GetScore()
    {
        return score;
    }

    /// <summary>
    /// Stops spawning, saves the high score, points and play count, and shows the result. Needle
    /// and Boundary can both call it for one fall; only the first call counts.
    /// </summary>
    public void GameEnd()
    {
        if (groundController.GetSpawnStatus())
        {
            return;
        }
        groundController.SpawnStop();
        // A landing on spikes ends the game before Update has counted its floor.
        CountFloor();

        if (score > PlayerPrefs.GetFloat("MyHighScore", 0.0f))
        {
            PlayerPrefs.SetFloat("MyHighScore", score);
        }
        PlayerPrefs.SetFloat("MyPoint", PlayerPrefs.GetFloat("MyPoint", 0.0f) + score);
        PlayerPrefs.SetInt("MyPlayCount", PlayerPrefs.GetInt("MyPlayCount", 0) + 1);
        PlayerPrefs.Save();

        // ResultMessage picks its message when the panel first becomes active.
        resultPanel.SetActive(true);
    }
}
