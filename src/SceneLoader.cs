/*
 * Button handlers that load the Main or Title scene asynchronously.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneLoader : MonoBehaviour
{
    public void OnClickTapStart()
    {
        SceneManager.LoadSceneAsync("Main");
    }

    public void OnClickReturnHome()
    {
        SceneManager.LoadSceneAsync("Title");
    }
}
