using UnityEngine;

public class GarageButtonScript : MonoBehaviour
{
    public GameObject inAppUI;

    /// <summary>
    /// Opens the coin store panel.
    /// </summary>
    public void inAppButtonClick()
    {
        inAppUI.SetActive(true);
    }
}
