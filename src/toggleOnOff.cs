/*
 * Flips a checkmark object and stores its state in one of two static flags shared across
 * instances; the accept button is enabled only while both flags are set.
 */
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
        if (isAgeToggle)
            isAgeToggled = myToggle.activeSelf;
        else
            isPrivacyToggled = myToggle.activeSelf;
        accepted.interactable = isAgeToggled && isPrivacyToggled;
    }
}
