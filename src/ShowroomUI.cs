using UnityEngine;
using UnityEngine.SceneManagement;
public class ShowroomUI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void OnConfirmClick()
    {
        // The RaceTest scene must be in the build settings to load by name.
        SceneManager.LoadScene("RaceTest");
    }
}
