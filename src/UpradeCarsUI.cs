/*
 * Returns from the upgrade screen to the main menu on the back button, or on Escape when no store
 * or cash dialog is open, and shows an ad unless ads were removed.
 */
using UnityEngine;

public class UpradeCarsUI : MonoBehaviour
{
    public GameObject accelerationUI;
    public GameObject topSpeedUI;
    public GameObject upgradePriceUI;
    public GameObject buyCashDialog;
    public GameObject inAppUI;
    public GameObject mainMenuUI;

    private void Start()
    {

    }
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            if (!inAppUI.activeInHierarchy && !buyCashDialog.activeInHierarchy)
                OnBackButtonClicked();


    }

    public void OnAccelerationClicked()
    {
    }

    public void OnTopSpeedClicked()
    {
    }

    public void OnBackButtonClicked()
    {
        DisableUpgradeUI();
        mainMenuUI.SetActive(true);

        // GetInt returns 0 for a missing key, so ads show until RemoveAds is set nonzero.
        if (PlayerPrefs.GetInt("RemoveAds") == 0)
        {
            UtilityAds.ShowAds();
        }
    }

    private void DisableUpgradeUI()
    {
        upgradePriceUI.SetActive(false);
        this.gameObject.SetActive(false);
    }
}
