/*
 * Fades the darkPanel image a little toward opaque black while colorBlackBool is true, and toward
 * clear while it is false. darkPanelFunc and colorRevert only flip that flag, and Update does the
 * fading.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManagerScript : MonoBehaviour {

    public Image darkPanel;
    public float flashSpeed = 5f;
    public float flashSpeed2nd = 5f;
    public Color flashColour = new Color(0f, 0f, 0f, 255f);
    public Color blackColor = Color.black;

    public bool colorBlackBool;
    public bool revertColorBool;

    public static bool staticAD;
    public static bool mainMenuAD;

    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
        if (colorBlackBool)
        {
            // Lerp moves a fixed share of the remaining gap each frame, so the fade eases out. For
            // example, with speed 5 and deltaTime 0.02, it closes 10% of the gap per frame.
            darkPanel.color = Color.Lerp(darkPanel.color, Color.black, flashSpeed * Time.deltaTime);
        }

        if (colorBlackBool == false)
        {
            darkPanel.color = Color.Lerp(darkPanel.color, Color.clear, flashSpeed2nd * Time.deltaTime);
        }
    }

    public void darkPanelFunc()
    {
        colorBlackBool = true;
    }

    public void colorRevert()
    {
        colorBlackBool = false;
    }
}
