/*
 * Shows a consent panel until the "Accepted" preference is stored, then shows the next panel and
 * loads the splash scene a second later. Each enable also keeps the screen awake, targets 60
 * frames per second and sets the camera aspect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PotraitKroScreneko : MonoBehaviour
{
    public bool isConsent;
    public GameObject consentObj, consentNext;

    void OnEnable()
    {
        if (isConsent)
        {
            // A missing key reads as 0, so a first launch shows the consent panel.
            if (PlayerPrefs.GetInt("Accepted") == 0)
            {
                consentObj.SetActive(true);
            }
            else
            {
                consentObj.SetActive(false);
                consentNext.SetActive(true);
                Invoke("LoadSplashScene", 1f);
            }
        }
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Application.targetFrameRate = 60;

        Vector2 ratio = AspectRatio.GetAspectRatio(Screen.width, Screen.height);
        Camera.main.aspect = ratio.x / ratio.y;
    }

    /// <summary>
    /// The consent panel's accept button: saves the consent, then goes on as an accepted launch.
    /// </summary>
    public void OnAcceptClicked()
    {
        PlayerPrefs.SetInt("Accepted", 1);
        // Reruns the enable path, which only reaches the splash load when isConsent is true.
        OnEnable();
    }

    void LoadSplashScene()
    {
        SceneManager.LoadScene("P-Splash");
    }
}
