/*
 * Loads the next scene asynchronously while the loading bar fills at a fixed rate per second,
 * independent of the real load progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SplashScreen : MonoBehaviour
{
    public int sceneID;
    public Image loadingBar;
    public float loadSpeed;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(LoadNewScene());
    }

    // Update is called once per frame
    void Update()
    {
        // Image clamps fillAmount to 0..1, so the bar stays full if loading takes longer than
        // expected.
        loadingBar.fillAmount += loadSpeed * Time.deltaTime;
    }

    IEnumerator LoadNewScene()
    {
        // Build index 1 goes on to scene 2, scene 2 goes to the level saved under Selected_Level,
        // and any other scene loads sceneID.
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(2);
            while (!async.isDone)
            {
                yield return null;
            }
        }
        else if (SceneManager.GetActiveScene().buildIndex == 2)
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(PlayerPrefs.GetInt("Selected_Level"));
            while (!async.isDone)
            {
                yield return null;
            }
        }
        else
        {
            AsyncOperation async = SceneManager.LoadSceneAsync(sceneID);
            while (!async.isDone)
            {
                yield return null;
            }
        }
    }
}
