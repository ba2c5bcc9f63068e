/*
 * Spawns a descending chain of ground pieces at a fixed interval and reuses inactive pieces from a
 * pool. Start fills the pool and then runs Spawn. Every waitTime, Spawn calls GetPoolingObject,
 * which asks SetGroundPosition for the next spot (kept in curSpawnPosition) and shows the first
 * inactive pooled piece there, or creates a new one through CreateNewGround. The move and needle
 * flags are set from outside and decide which prefab CreateNewGround picks. SpawnStop and
 * SpawnReStart pause and resume the one stored spawn enumerator, so they need Start to have run
 * first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GroundController : MonoBehaviour
{
    /// <summary>
    /// These are thresholds against a draw of 0 to 9: below 5 picks a large piece, below 3 the
    /// right needle, below 6 the left needle, and anything else the moving piece.
    /// </summary>
    public enum GroundTypeRate
    {
        GroundLargeRate = 5,
        GroundNeedleRightSideRate = 3,
        GroundNeedleLeftSideRate = 6
    };

    /// <summary>
    /// SetHorizontalDelta copies these values into the horizontal step sizes.
    /// </summary>
    public enum GroundDistance
    {
        HorizontalDistanceLong = 3,
        HorizontalDistanceShort = 2
    };

    /// <summary>
    /// Against a 0 to 9 draw, below 5 picks the large step and below 6 moves right. An x of 3 or -3
    /// marks an edge, and GroundMove uses the same edge values.
    /// </summary>
    public enum GroundPositionRate
    {
        PositionLongRange = 5,
        PositionRightSide = 6,
        PositionRightEnd = 3,
        PositionLeftEnd = -3
    };

    /// <summary>
    /// These are passed to the integer Random.Range, whose upper bound is exclusive, so every draw
    /// runs from 0 to 9.
    /// </summary>
    public enum RandamRange
    {
        RangeMin = 0,
        RangeMax = 10
    };

    public enum ObjectPoolingLoopCount
    {
        PoolingLoopCount = 4
    };

    public GameObject gameController;
    public GameObject groundStart;
    public GameObject groundFloorLarge;
    public GameObject groundFloorMini;
    public GameObject groundFloorLargeMove;
    public GameObject groundFloorSmallMove;
    public GameObject groundFloorLargeNeedleR;
    public GameObject groundFloorLargeNeedleL;
    public GameObject groundFloorSmallNeedleR;
    public GameObject groundFloorSmallNeedleL;

    public float verticalDelta;
    public float verticalDeltaMini;

    public float horizontalDeltaLarge;
    public float horizontalDeltaSmall;

    public float maxHorizontal;
    public float minHorizontal;

    public float waitTime;
    public int maxCount;

    private Vector3 nextSpawnPosition;
    /// <summary>
    /// This holds where the last piece went and starts at groundStart; each SetGroundPosition call
    /// steps on from it.
    /// </summary>
    public Vector3 curSpawnPosition;

    /// <summary>
    /// This holds every piece made so far, active or not; any inactive one is free for reuse.
    /// </summary>
    private List<GameObject> poolList = new List<GameObject>();

    private bool isStop;
    private bool isGroundMove;
    private bool isGroundFastMove;
    private bool isGroundNeedle;
    /// <summary>
    /// This is assigned during Start, because StartCoroutine runs the pool setup at once up to its
    /// first yield, and there is no yield before this assignment.
    /// </summary>
    IEnumerator groundSpawnCoroutine;

    void Start()
    {
        curSpawnPosition = groundStart.transform.position;

        StartCoroutine("CreatePoolForGroundObject");
    }

    IEnumerator CreatePoolForGroundObject() // 처음에 4개의 오브젝트를 만드는 메서드
    {
        int poolingLoopCount = (int)ObjectPoolingLoopCount.PoolingLoopCount;

        for (int i = 0; i < poolingLoopCount; i++) // 처음에 4개를 만들어서 비활성화 해둠. 새로 만드는 일을 줄이기 위해
        {
            GameObject item = CreateNewGround();
            item.SetActive(false);
            poolList.Add(item);
        }

        // Four needle pieces and two moving pieces join the pool here, so it holds ten pieces
        // before the first spawn.
        AddNeedleGroundGameObject();
        AddMoveGroundGameObject();

        groundSpawnCoroutine = Spawn();
        yield return StartCoroutine(groundSpawnCoroutine);
    }

    IEnumerator Spawn() // 경사대 오브젝트를 생성하는 메서드
    {
        while (true)
        {
            // The wait comes before the placement, so the first piece appears one waitTime after
            // setup.
            yield return new WaitForSeconds(waitTime);
            GetPoolingObject();
        }
    }

    public void SpawnGroundReStart(Vector3 position)
    {
        groundStart.SetActive(true);
        // Only the start piece moves; curSpawnPosition is left as is, so spawning continues from
        // the last placed piece.
        groundStart.transform.position = position;
    }

    public void SpawnStop()
    {
        isStop = true;
        StopCoroutine(groundSpawnCoroutine);
    }

    public void SpawnReStart()
    {
        isStop = false;
        // Starting the stopped enumerator again resumes it after its last yield rather than from
        // the top. One piece is placed at once, and the loop goes on from there.
        StartCoroutine(groundSpawnCoroutine);
    }

    public bool GetSpawnStatus()
    {
        return isStop;
    }

    public void SetGroundMove(bool val)
    {
        isGroundMove = val;
    }

    public void SetGroundFastMove(bool val)
    {
        isGroundFastMove = val;
    }

    public void SetGroundNeedle(bool val)
    {
        isGroundNeedle = val;
    }

    public void SetHorizontalDelta()
    {
        horizontalDeltaLarge = (int)GroundDistance.HorizontalDistanceLong;
        horizontalDeltaSmall = (int)GroundDistance.HorizontalDistanceShort;
    }

    private void SetGroundPosition() // 오브젝트가 생성될 위치를 지정해 주는 메서드
    {
        // Example with horizontalDeltaLarge 3: from x 2, a right step gives 5, which is clamped to
        // 3. The next call sees x equal to 3 and steps left to 0. The edge tests use exact
        // equality, which works because the clamp lands exactly on the bound.
        if (Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax) < (int)GroundPositionRate.PositionLongRange) // 50% 확률로 긴 발판이거나 미니 발판
        {
            if (curSpawnPosition.x == (int)GroundPositionRate.PositionRightEnd) // 오른쪽 끝에 도달했다면
            {
                // z always comes from this controller, and y drops by verticalDelta on each large
                // step.
                nextSpawnPosition = new Vector3(curSpawnPosition.x - horizontalDeltaLarge, curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDelta;
            }
            else if (curSpawnPosition.x == (int)GroundPositionRate.PositionLeftEnd) // 왼쪽 끝에 도달했다면
            {
                nextSpawnPosition = new Vector3(curSpawnPosition.x + horizontalDeltaLarge, curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDelta;
            }
            else if (Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax) < (int)GroundPositionRate.PositionRightSide) // 60% 확률로 오른쪽 설정
            {
                nextSpawnPosition = new Vector3(Mathf.Clamp(curSpawnPosition.x + horizontalDeltaLarge, (int)GroundPositionRate.PositionLeftEnd, (int)GroundPositionRate.PositionRightEnd), curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDelta;
            }
            else
            {
                nextSpawnPosition = new Vector3(Mathf.Clamp(curSpawnPosition.x - horizontalDeltaLarge, (int)GroundPositionRate.PositionLeftEnd, (int)GroundPositionRate.PositionRightEnd), curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDelta;
            }
        }
        else
        {
            if (curSpawnPosition.x == (int)GroundPositionRate.PositionRightEnd) // 오른쪽 끝에 도달했다면
            {
                // Mini steps use horizontalDeltaSmall sideways and drop by verticalDeltaMini
                // instead.
                nextSpawnPosition = new Vector3(curSpawnPosition.x - horizontalDeltaSmall, curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDeltaMini;
            }
            else if (curSpawnPosition.x == (int)GroundPositionRate.PositionLeftEnd) // 왼쪽 끝에 도달했다면
            {
                nextSpawnPosition = new Vector3(curSpawnPosition.x + horizontalDeltaSmall, curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDeltaMini;
            }
            else if (Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax) < (int)GroundPositionRate.PositionRightSide) // 60% 확률로 오른쪽 설정
            {
                nextSpawnPosition = new Vector3(Mathf.Clamp(curSpawnPosition.x + horizontalDeltaSmall, (int)GroundPositionRate.PositionLeftEnd, (int)GroundPositionRate.PositionRightEnd), curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDeltaMini;
            }
            else
            {
                nextSpawnPosition = new Vector3(Mathf.Clamp(curSpawnPosition.x - horizontalDeltaSmall, (int)GroundPositionRate.PositionLeftEnd, (int)GroundPositionRate.PositionRightEnd), curSpawnPosition.y, transform.position.z) + Vector3.down * verticalDeltaMini;
            }
        }
        
        // The new position becomes the base for the next call and is what GetPoolingObject places
        // the piece at.
        curSpawnPosition = nextSpawnPosition;
    }

    private GameObject CreateNewGround()
    {
        GameObject groundFloor;
        // Large or small is an even split. The flag pair checked differs: isGroundMove for large,
        // isGroundFastMove for small, each together with isGroundNeedle.
        if (Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax) < (int)GroundTypeRate.GroundLargeRate)
        {
            if (isGroundMove && isGroundNeedle)
            {
                float rand = Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax);

                 // A draw of 0 to 2 gives the right needle, 3 to 5 the left needle, and 6 to 9 the
                 // moving piece, that is 30, 30 and 40 percent.
                 if (rand < (int)GroundTypeRate.GroundNeedleRightSideRate)
                {
                    groundFloor = Instantiate(groundFloorLargeNeedleR);
                    // Within this method, only needle pieces are handed gameController.
                    groundFloor.GetComponent<FadeOut>().SetGameController(gameController);
                }
                else if (rand < (int)GroundTypeRate.GroundNeedleLeftSideRate)
                {
                groundFloor = Instantiate(groundFloorLargeNeedleL);
                groundFloor.GetComponent<FadeOut>().SetGameController(gameController);
                }
                else
                {
                groundFloor = Instantiate(groundFloorLargeMove);
                }
            }
            else
            {
                 groundFloor = Instantiate(groundFloorLarge);
            }
        }
        else
        {
            if (isGroundFastMove && isGroundNeedle)
            {
                float rand = Random.Range((int)RandamRange.RangeMin, (int)RandamRange.RangeMax);

                 if (rand < (int)GroundTypeRate.GroundNeedleRightSideRate)
                {
                    groundFloor = Instantiate(groundFloorSmallNeedleR);
                    groundFloor.GetComponent<FadeOut>().SetGameController(gameController);
                }
                else if (rand < (int)GroundTypeRate.GroundNeedleLeftSideRate)
                {
                    groundFloor = Instantiate(groundFloorSmallNeedleL);
                    groundFloor.GetComponent<FadeOut>().SetGameController(gameController);
                }
                else
                {
                    groundFloor = Instantiate(groundFloorSmallMove);
                }
            }
            else
            {
                groundFloor = Instantiate(groundFloorMini);
            }
        }
        return groundFloor;
    }

    private GameObject GetPoolingObject()
    {
        // The position is chosen before a piece is picked, so curSpawnPosition already holds the
        // new spot for either path below.
        SetGroundPosition();
        // The first inactive piece in list order is reused whatever its kind, so the flags only
        // affect pieces made when no pooled piece is free.
        foreach (GameObject item in poolList)
        {
            if (item.activeSelf == false)
            {
                // The piece is reset through its FadeOut before it is shown again.
                item.GetComponent<FadeOut>().InitialGroundObject();
                item.transform.position = curSpawnPosition;
                item.SetActive(true);
                return item;
            }
        }
        // With no piece free, the pool grows by one and keeps the new piece for later reuse.
        GameObject newGround = CreateNewGround(); // 50% 확률로 긴 발판이거나 미니 발판   
        newGround.transform.position = curSpawnPosition;
        newGround.SetActive(true);
        poolList.Add(newGround);
        return newGround;
    }

    public void AddNeedleGroundGameObject()
    {
        // Each needle prefab is made once, so the pool holds one of each kind, and each gets
        // gameController just like needles made in CreateNewGround.
        GameObject item = Instantiate(groundFloorLargeNeedleR);
        item.GetComponent<FadeOut>().SetGameController(gameController);
        item.SetActive(false);
        poolList.Add(item);

        item = Instantiate(groundFloorLargeNeedleL);
        item.GetComponent<FadeOut>().SetGameController(gameController);
        item.SetActive(false);
        poolList.Add(item);

        item = Instantiate(groundFloorSmallNeedleR);
        item.GetComponent<FadeOut>().SetGameController(gameController);
        item.SetActive(false);
        poolList.Add(item);

        item = Instantiate(groundFloorSmallNeedleL);
        item.GetComponent<FadeOut>().SetGameController(gameController);
        item.SetActive(false);
        poolList.Add(item);
    }

    public void AddMoveGroundGameObject()
    {
        // One small and one large moving piece are pooled, and neither is given gameController.
        GameObject item = Instantiate(groundFloorSmallMove);
        item.SetActive(false);
        poolList.Add(item);

        item = Instantiate(groundFloorLargeMove);
        item.SetActive(false);
        poolList.Add(item);
    }
}
