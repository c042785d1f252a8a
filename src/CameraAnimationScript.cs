using UnityEngine.SceneManagement;
using UnityEngine;

public class CameraAnimationScript : MonoBehaviour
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
    /// The body is empty, so calling it changes nothing.
    /// </summary>
    public void BlackscreenFunc()
    {

    }
}
