using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelLoad : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		
	}
	// Update is called once per frame
	void Update()
	{

    }
    /// <summary>
    /// Scene "Level1" must be in Build Settings or loading fails.
    /// </summary>
    public void levelLoad(){
        SceneManager.LoadScene("Level1");
    }
}
