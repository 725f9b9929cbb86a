/*
 * Starts SDK initialisation one second after Start and retries every second until the callback
 * reports success, then loads the DownLoad scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EmptyMain : BaseMonoBehaviour
{
    public UILabel showTxt;
    // Use this for initialization
    void Start()
    {
        Invoke("initSDK", 1);
    }

    private void initBack(bool result)
    {
        if (result)
        {
            showTxt.text = string.Empty;
            SceneManager.LoadScene("DownLoad");
        }
        else
        {
            showTxt.text = "Initializing...";
            // Each failed attempt schedules the next one, so retries continue with no limit.
            Invoke("initSDK", 1);
        }
    }

    private void initSDK()
    {
        Manager.initSDK(initBack);
        showTxt.text = "Initializing...";
    }
}
