/*
 * Drives the main menu: button handlers open sub-menus, and the menu shows the profile username
 * and cash and handles the back key. OnEnable and OnDisable keep two flags in step with whether
 * this menu is shown, and Escape acts only while both are set. Opening most sub-menus hides this
 * object, so Escape does nothing here on those screens. On the main menu, Escape quits once the
 * player has rated, or otherwise shows the rate prompt.
 */
using UnityEngine;
using UnityEngine.UI;
using Firebase.Messaging;

public class UIManager : MonoBehaviour
{
    public bool quitCheck = false;
    /// <summary>
    /// This is copied from the profile once in Start and is not updated afterwards.
    /// </summary>
    public long cash;
    public string gameID;
    public UpgradeEvent upgradeEvent;

    public Profile profile;
    public Upgrades upgradeData;
    public bool isOnRootUI = false;

    public GameObject carSelectionUI;
    public GameObject settingsUI;
    public GameObject paintUI;
    public GameObject profileUI;
    public GameObject upgradeUI;
    public GameObject levelSelectUI;
    public GameObject upgradeUIPrice;
    public GameObject imageSelectUI;
    public GameObject sliderUI;
    public GameObject rateUsUI;
    public GameObject inAppUi;

    public Text username;
    public Text cashText;
    public Text xpText;

    public bool thisUIActiceCheck;

    void OnEnable()
    {
        thisUIActiceCheck=true;
        isOnRootUI = true;
    }
    void OnDisable()
    {
        thisUIActiceCheck=false;
        // Leaving the menu clears the root flag; OnEnable sets it again when the menu shows.
        isOnRootUI = false;
    }

    // Start is called before the first frame update
    void Start()
    {
        // Volume defaults to full when none was stored.
        AudioListener.volume = PlayerPrefs.GetFloat("Volume", 1f);
        upgradeData = GameObject.Find("GameManager").GetComponent<Upgrades>();
        
        profile.LoadData();
        if (profile.username != null && profile.username != string.Empty)
        {
            username.text = profile.username;
        }
        cash = profile.cash;
    }

    // Update is called once per frame
    void Update()
    {
        // The name is refreshed every frame so changes to profile.username show without reloading
        // the menu.
        if (profile.username != null && profile.username != string.Empty)
        {
            username.text = profile.username;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (isOnRootUI && thisUIActiceCheck)
            {
                // OnRateUsClicked sets Rated, so after that, Escape quits straight away.
                if(PlayerPrefs.GetInt("Rated")==1)
                {
                    OnQuitClicked();
                }
                else
                {
                    rateUsUI.SetActive(true);
                }
            }
        }
    }

    public void OnPlayClicked()
    {
        DisableMainUI();
        carSelectionUI.SetActive(true);
    }

    public void OnSettingsClicked()
    {
        settingsUI.SetActive(true);
        DisableMainUI();
    }

    public void OnPaintClicked()
    {
        DisableMainUI();
        paintUI.SetActive(true);
        sliderUI.SetActive(false);
    }

    /// <summary>
    /// Unlike the other handlers, this keeps the main menu active, so Escape still works while the
    /// profile screen is open.
    /// </summary>
    public void OnProfileClicked()
    {
        profileUI.SetActive(true);
    }

    public void OnQuitClicked()
    {
        Application.Quit();
    }

    public void OnRateUsClicked()
    {
        // This opens the store page for gameID, then stores Rated as 1 without waiting for any
        // result.
        Application.OpenURL("market://details?id=" + gameID);
        PlayerPrefs.SetInt("Rated",1);
    }

    public void OnUpgradeClicked()
    {
        upgradeEvent.carIndex = PlayerPrefs.GetInt("Selected_Car");
        upgradeEvent.SetLevelText(0);
    }

    private void DisableMainUI()
    {
        // Hiding this object runs OnDisable, which clears the flags that gate Escape.
        gameObject.SetActive(false);
    }

    public void OnImageClicked()
    {
        DisableMainUI();
        imageSelectUI.SetActive(true);
    }
}
