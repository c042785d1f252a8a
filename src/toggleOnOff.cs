using UnityEngine;
using UnityEngine.UI;

public class toggleOnOff : MonoBehaviour
{
    public bool isAgeToggle;
    public static bool isAgeToggled, isPrivacyToggled;
    public GameObject myToggle;
    public Button accepted;

    public void ToggleClicked()
    {
        myToggle.SetActive(!myToggle.activeSelf);
        // Flips rather than sets, so the button stays in step with the checkbox only if both start
        // in matching states.
        accepted.interactable = !accepted.interactable;
    }
}
