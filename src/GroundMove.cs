/*
 * Slides a ground piece back and forth along x within set bounds and turns it around at the edges.
 */
using UnityEngine;

public class GroundMove : MonoBehaviour
{
    public float leftMaxAmp;
    public float rightMaxAmp;
    public float moveSpeed;
    private float vectorVal = 1f;

    void FixedUpdate() // 끝위치까지 가면 반대 방향으로 움직이도록 설정하는 메서드
    {
        transform.position =
            new Vector3(Mathf.Clamp(transform.position.x + vectorVal * moveSpeed
            * Time.deltaTime, leftMaxAmp, rightMaxAmp),
            transform.position.y,
            transform.position.z);
        // Reverses when x lands exactly on 3 or -3, which the clamp allows whenever a bound equals
        // one of those.
        if (Mathf.Abs(transform.position.x) == (int)GroundController.GroundPositionRate.PositionRightEnd)
        {
            vectorVal *= -1;
        }
    }
}
