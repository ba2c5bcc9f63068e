/*
 * When an object tagged Player touches this trigger, it spawns an explosion, deactivates the
 * player and calls GameEnd on the GameController reached through a parent FadeOut.
 */
using UnityEngine;

public class Needle : MonoBehaviour
{
    public GameObject explosion;

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            Instantiate(explosion, transform.position, transform.rotation);
            other.gameObject.SetActive(false);
            // The FadeOut component must be on this object or one of its parents.
            GetComponentInParent<FadeOut>().GetGameController().GetComponent<GameController>().GameEnd();
        }
    }
}
