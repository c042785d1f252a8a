/*
 * Handles the first-run name and gender screen. Start loads the profile; when a name exists and
 * isFirstRun is set, it skips the screen, and after a return from a non-menu scene it opens level
 * select with a win popup. Otherwise it waits for OnConfirmClicked, which settles the name, saves
 * it and marks the first run done.
 */
using UnityEngine;
using UnityEngine.UI;

public class UsernameSelection : MonoBehaviour
{
    public static int rateusID = 0;
    public string gender;
    public InputField inputName;
    public GameObject UIManager;
    public GameObject cashUI;
    public GameObject sliderUI;
    public GameObject levelSelectUI;
    public GameObject youWinUI;

    public Profile profile;
    public string cacheUsername;
    public Button maleButton;
    public Button femaleButton;
    public Text userName;
    public GameObject rateUS;

    private void Start()
    {
        profile.LoadData();
        int isFirstRun = PlayerPrefs.GetInt("isFirstRun");

        // The rate-us dialog shows whenever Rated is still 0, which is also its value when the key
        // is absent, and rateusID is 0.
        if (PlayerPrefs.GetInt("Rated") == 0 && rateusID == 0)
        {
            CrossPromotion.cp.ShowRateUsDB();
        }

        if (profile.username != string.Empty && isFirstRun != 0)
        {
            if (AppConstants.lastScene == LastScene.MainMenu)
            {
                DisableUserNameUI();
            }
            else
            {
                // Reached after a return from a non-menu scene: shows level select with the win
                // popup, then resets lastScene so that the next load takes the main-menu branch.
                this.UIManager.SetActive(false);
                sliderUI.SetActive(false);
                levelSelectUI.SetActive(true);
                Instantiate(youWinUI);
                AppConstants.lastScene = LastScene.MainMenu;
                DisableUserNameUI();
            }
        }
        else
        {
            this.UIManager.SetActive(false);
            inputName.onEndEdit.AddListener(AcceptUserInput);
        }

        CheckGender();
    }

    private void OnEnable()
    {
        inputName.onEndEdit.AddListener(AcceptUserInput);
    }

    private void Update()
    {
    }

    private void AcceptUserInput(string userInput)
    {
        Debug.Log("User input" + userInput);

        cacheUsername = userInput;
    }

    /// <summary>
    /// A method to On Confirm Clicked
    /// </summary>
    public void OnConfirmClicked()
    {
        profile.LoadData();

        // Name precedence: the typed text first, then the saved name, else "Guest" plus a random
        // number from 0 to 9998, since Random.Range with ints excludes its maximum.
        if (cacheUsername == string.Empty && profile.username == string.Empty)
        {
            profile.username = "Guest" + Random.Range(0, 9999);
            profile.SaveData();
        }
        else if (cacheUsername == string.Empty && profile.username != string.Empty)
        {
            profile.SaveData();
        }
        else if (cacheUsername != string.Empty)
        {
            profile.username = cacheUsername;
            profile.SaveData();
        }
        profile.SaveData();
        // Setting this makes the next Start treat the player as returning, provided the saved name
        // is non-empty.
        PlayerPrefs.SetInt("isFirstRun", 1);

        if (PlayerPrefs.GetString("Debug_Mode").Contains("true"))
        {
            Debug.Log("name from field " + cacheUsername);
            Debug.Log(profile.username);
        }
        userName.text = profile.username;
        this.UIManager.SetActive(true);
        DisableUserNameUI();
    }

    /// <summary>
    /// A method to Disable UserName UI
    /// </summary>
    private void DisableUserNameUI()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Disables the chosen gender's button so it reads as selected; any other string is saved but
    /// leaves both buttons unchanged.
    /// </summary>
    public void OnGenderSelected(string gender)
    {
        PlayerPrefs.SetString("Gender", gender);
        if (gender == "male")
        {
            maleButton.interactable = false;
            femaleButton.interactable = true;
        }
        else if (gender == "female")
        {
            femaleButton.interactable = false;
            maleButton.interactable = true;
        }
    }

    private void CheckGender()
    {
        string genderPlayer = PlayerPrefs.GetString("Gender");
        if (genderPlayer == "male")
        {
            maleButton.interactable = false;
            femaleButton.interactable = true;
        }
        else if (genderPlayer == "female")
        {
            maleButton.interactable = true;
            femaleButton.interactable = false;
        }
        else
        {
            // No stored gender, or an unrecognized one, shows the same button state as male.
            maleButton.interactable = false;
            femaleButton.interactable = true;
        }
    }
}
