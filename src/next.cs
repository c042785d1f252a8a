using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class next : MonoBehaviour {
	public string mainMenuName = "01 menu";
	public bool canshowLogs = false;

	public static next splashInstance;
	public float splashTimer;
	/// <summary>
	/// Kept across scenes and published as splashInstance, which LoadNextScene needs to run its
	/// coroutine.
	/// </summary>
	void Start () {
		Application.targetFrameRate = 60;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DontDestroyOnLoad (gameObject);
		splashInstance = this;
        AppControllerAds.PutOffLogs=canshowLogs;//dont show logs in build
        Invoke ("LoadAfterSplash", splashTimer);
	}

	void LoadAfterSplash ()
	{
		SceneLoader.instance.LoadScene (1);
	}

	/// <summary>
	/// The fade prefab goes under the object named "Canvas", which must exist. The coroutine runs
	/// on splashInstance so it survives the scene change; the name is wrapped in an object array as
	/// the coroutine's single argument.
	/// </summary>
	public static void LoadNextScene(string name) {


		object[] parms = new object[1]{ name};
		GameObject g=(GameObject)Instantiate(Resources.Load("Fadein"));
		g.transform.SetParent(GameObject.Find("Canvas").transform);
		g.transform.localPosition = Vector3.zero;
        splashInstance.StartCoroutine("LoadYourAsyncScene", parms);
	}
		
	IEnumerator LoadYourAsyncScene(object[] parms) {
		string name = parms[0].ToString ();
		// The Application loads the Scene in the background as the current Scene runs.
		// This is particularly good for creating loading screens.
		// You could also load the Scene by build number.
		AsyncOperation asyncLoad = SceneManager.LoadSceneAsync(name);

		//Wait until the last operation fully loads to return anything
		while (!asyncLoad.isDone)
		{
			yield return null;
		}

		// Reached only after loading finishes; this object must have a SpriteRenderer.
		GetComponent<SpriteRenderer> ().enabled = false;

	}
}
