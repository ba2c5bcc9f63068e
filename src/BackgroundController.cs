/*
 * Moves this background 26 units down each time a collider tagged Player enters its trigger,
 * placing it below the others; any other collider is ignored.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour
{
    /// <summary>
    /// 背景の入れ替え処理
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        // その他のコヒモノが当たった時は何もしない
        if (other.gameObject.CompareTag("Player"))
        {
            // 背景の入れ替え処理
            // 真ん中から見て下にスクロールさせる
            transform.position += new Vector3(0.0f, -26.0f, 0.0f);
        }
    }
}
