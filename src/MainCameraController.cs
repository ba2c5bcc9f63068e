/*
 * Follows a registered player object from LateUpdate, keeping the starting offset and clamping
 * only the camera's x between minHorizontal and maxHorizontal.
 */
using UnityEngine;

public class MainCameraController : MonoBehaviour
{
    private GameObject player;
    private Vector3 offset;
    public float maxHorizontal;
    public float minHorizontal;
    
    // Start is called before the first frame update
    void Start()
    {

    }

    void LateUpdate()
    {
        // Until SetPlayerObject has been called, the camera stays where it is.
        if (player != null)
        {
            transform.position = player.transform.position + offset;
            transform.position = new Vector3(Mathf.Clamp(transform.position.x, minHorizontal, maxHorizontal), transform.position.y, transform.position.z);
        }
    }

    public void SetPlayerObject(GameObject obj)
    {
        player = obj;
        // The offset is taken at registration time, so whatever gap existed then is kept from then
        // on.
        offset = transform.position - player.transform.position;
    }
}
