using UnityEngine;

public class ImageSelectUI : MonoBehaviour
{
    public GameObject uiManager;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Shows the UI manager again, then hides this panel.
    /// </summary>
    public void OnBackButtonClicked() {
        
		uiManager.SetActive(true);
		gameObject.SetActive(false);
    }
}
