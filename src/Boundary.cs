/*
 * Ends the game when the player leaves this trigger area. The player is hidden first, then GameEnd
 * runs on the GameController component of the assigned object; other objects leaving are ignored.
 */
using UnityEngine;

public class Boundary : MonoBehaviour
{
    /// <summary>
    /// ゲーム全体を制御するゲームオブジェクト
    /// </summary>
    [SerializeField]
    private GameObject gameController;

    /// <summary>
    /// 範囲から出たとき
    /// </summary>
    /// <param name="other">当たったオブジェクト</param>
    private void OnTriggerExit2D(Collider2D other)
    {
        // プレイヤーの場合
        if (other.gameObject.CompareTag("Player"))
        {
            // プレイヤーを非表示にする
            other.gameObject.SetActive(false);

            // ゲーム終了処理を叩きだす
            gameController.GetComponent<GameController>().GameEnd();
        }
    }
}
