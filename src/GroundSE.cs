/*
 * Plays a one-shot contact sound when an object tagged Player enters this trigger, unless the
 * parent object is on the GroundFake layer.
 */
using UnityEngine;

public class GroundSE : MonoBehaviour
{
    private AudioSource contactSE;
    public AudioClip audioClip;
    private GameObject parentObj;

    // Start is called before the first frame update
    void Start()
    {
        contactSE = GetComponent<AudioSource>();
        // The parent's layer is what the trigger test checks, so this component needs a parent
        // object.
        parentObj = gameObject.transform.parent.gameObject;
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Player") && parentObj.layer != LayerMask.NameToLayer("GroundFake"))
        {
            contactSE.PlayOneShot(audioClip);
        }
    }
}
