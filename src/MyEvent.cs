/*
 * Forwards a long-click callback to HUDStart on the MyPlayerController of the same object.
 */
using UnityEngine;

public class MyEvent : MonoBehaviour
{
    public void OnLongClick()
    {
        GetComponent<MyPlayerController>().HUDStart();
    }
}
