/***
 * Class: YouWinUI
 * 
 * Attached to: YouWin Panel
 * 
 * ---------------------------------------------
 * 
 * Functions:
*  Start - Assigns the Race Results to the UI at the end of the race
 *  
 * AssignProfileData - To update the player data at the end of the race
 * 
 * AssignOpponentImages - Function to assign a random thumbnail to an opponent
 * 
 * OnBackButtonClicked - Closes this panel when this button is clicked
 * 
 * OnRestartClicked - Restart the current race when this button is clicked
 * 
 * OnNextClicked - Load next race when this button is clicked
 * 
 * SetPlayerImage - Assigns the player image from Photo Gallery at position in the leaderboard
 * 
 * BlinkPlayerText - Blinks player text
 * 
 * 
***/
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the end-of-race results panel: Start reads the static race results from FinishLine and
/// SpawnPlayerCar, updates and saves the loaded Profile, and fills the leaderboard rows, where
/// child i of names, timers and images is the row for finishing position i + 1.
/// </summary>
public class YouWinUI : MonoBehaviour {
    //Race Result Leaderboard UI
    public GameObject names;
    public GameObject timers;
    public GameObject images;

    //Next Level Buttons
    public GameObject nextLevelUnlockedButtons;
    public GameObject nextLevelLockedButtons;

    /// <summary>
    /// Base cash reward; a winner receives all of it, and every other position receives it minus
    /// 500 per position.
    /// </summary>
    public int cashEarned = 5000;
    public int xpEarned = 5;

    string _timerFormatted;
    /// <summary>
    /// XP and star count per finishing position; only positions 1 to 6 have entries, and a lookup
    /// with any other key throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, int> xpForPositions = new Dictionary<int, int> { {1,5}, {2,4}, {3,3}, {4,2}, {5,1}, {6,1}};

    private int playerCarIndex;
    private float playerTimer;

    public Profile profile;

    //Opponent Avatars
    public Sprite[] opponentTextures;
    //Player UI
    public Text playerNameText;
    public Text playerPositionText;
    public Text playerCashText;
    public Text playerTimeText;
    public Image[] playerStars;
    public Image playerImage;
    public Image defaultPlayerImage;

    public Color STAR_COLOR = new Color (212, 175, 55, 255);

    void Start(){
        STAR_COLOR = new Color (212, 175, 55, 255);

        // FinishLine.playerCarPosition is 1-based, so subtracting one gives the player's
        // leaderboard row index.
        playerCarIndex = FinishLine.playerCarPosition - 1;

        // Requires an object named GameManager carrying a Profile in the scene; the data is loaded
        // before it is read and modified below.
        profile = GameObject.Find("GameManager").GetComponent<Profile>();
        profile.LoadData();

        playerNameText.text = profile.username;

        AssignProfileData();
        SetPlayerImage();
        AssignOpponentImages();
        AssignPlayerPosition();   	

        for (int i = 0; i < SpawnPlayerCar.totalNoOfCars; i++) {
            TimeSpan timeSpan = TimeSpan.FromSeconds (FinishLine.raceTimerToDisplay[i]);
            // A car with a zero recorded time shows the player's time plus i seconds. For example,
            // a player time of 62.5 with i = 4 gives 66.5 s, which formats as Minutes 1, Seconds
            // 6, Milliseconds 500, shown as "01:06:500".
            if (timeSpan.TotalSeconds == 0) {
                playerTimer = FinishLine.raceTimerToDisplay[playerCarIndex];
                timeSpan = TimeSpan.FromSeconds (playerTimer + i);
                _timerFormatted = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
                timers.transform.GetChild (i).GetComponent<Text> ().text = _timerFormatted;
            }
            else {
                _timerFormatted = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
                timers.transform.GetChild (i).GetComponent<Text> ().text = _timerFormatted;
            }

            // The player's row is written again here, so the player's name and time replace the
            // generic values set above.
            if (i == playerCarIndex) {
                _timerFormatted = string.Format ("{0:D2}:{1:D2}:{2:D2}", timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
                playerTimeText.text = _timerFormatted;
                timers.transform.GetChild (i).GetComponent<Text> ().text = _timerFormatted;
                names.transform.GetChild (i).GetComponent<Text> ().text = (profile.username != string.Empty) ? profile.username : ("Username");

                // Started by name so that the StopCoroutine calls in the button handlers, which
                // also pass the name, can stop it.
                StartCoroutine ("BlinkPlayerText");

            } else {		
                names.transform.GetChild (i).GetComponent<Text> ().text = FinishLine.carNames [i];
            }
        }

        // Saves the rewards added by AssignProfileData during this Start call.
        profile.SaveData();
        
    }

    public void AssignProfileData(){
        if (FinishLine.playerCarPosition == 1) {
            profile.racesFinished++;
            profile.racesWon++;
            profile.cash += cashEarned;
            profile.xp += xpForPositions[1];
            profile.cashEarned += cashEarned;
            profile.xpEarned += xpEarned;

            playerCashText.text = cashEarned.ToString();
            for (int i = 0; i < playerStars.Length; i++) {
                playerStars [i].gameObject.SetActive (true);
            }
        } else {
            profile.racesFinished++;
            // Example: third place gives 5000 - 3 * 500 = 3500 cash.
            int cashToBeAdded = cashEarned - (FinishLine.playerCarPosition * 500);
            profile.cash += cashToBeAdded;
            profile.xpEarned += xpForPositions[FinishLine.playerCarPosition];
            profile.cashEarned += cashToBeAdded;
            profile.xp += xpForPositions[FinishLine.playerCarPosition];

            playerCashText.text = cashToBeAdded.ToString();
            // Lights one star per XP point for the position, e.g. three for third place, so
            // playerStars needs at least as many entries as the largest value in xpForPositions.
            for (int i = 0; i < xpForPositions[FinishLine.playerCarPosition]; i++) {
                playerStars [i].gameObject.SetActive (true);
            }
        }
    }

    private void AssignOpponentImages(){
        // Every row except the player's gets a random opponent sprite; the player's row is handled
        // by SetPlayerImage.
        for (int i = 0; i < images.transform.childCount; i++) {
            if (i != this.playerCarIndex) {
                // The integer overload of Random.Range excludes its upper bound, so every index
                // chosen is valid in opponentTextures.
                images.transform.GetChild (i).GetComponent<Image> ().sprite = opponentTextures [UnityEngine.Random.Range (0, opponentTextures.Length)];
            }
        }
    }

    public void OnBackButtonClicked(){
        // Requires an active object named "Level Select UI" with a LevelSelection component, so
        // unlocks are re-checked before the panel hides.
        LevelSelection levelSelectionScript = GameObject.Find("Level Select UI").GetComponent<LevelSelection>();
		levelSelectionScript.CheckUnlock();

        StopCoroutine("BlinkPlayerText");

        gameObject.SetActive (false);
    }

    public void OnContinueClicked(){
        StopCoroutine("BlinkPlayerText");

        SceneManager.LoadScene("MainMenu");
    }

    public void OnRestartClicked () {
        StopCoroutine("BlinkPlayerText");

        // Time.timeScale carries across scene loads, so it is reset to 1 before reloading.
        Time.timeScale = 1;
		string currentSceneName = SceneManager.GetActiveScene().name;
		SceneManager.LoadScene(currentSceneName);
	}

	public void OnNextClicked () {
        StopCoroutine("BlinkPlayerText");

        Time.timeScale = 1;
		int currentSceneID = SetLevelTexture.currentSceneID;
		int activeBuildIndex = SceneManager.GetActiveScene().buildIndex;

        // Scene IDs 0–2, 4–6 and 8–10 advance to the next build index. IDs 3 and 7 instead go back
        // three build indices and store a new texture type; for example, ID 3 at build index 6
        // loads index 3 with "Desert".
        if(currentSceneID == 0 || currentSceneID == 1 || currentSceneID == 2){
            SceneManager.LoadScene(activeBuildIndex + 1);
        }
        else if(currentSceneID == 3){
            PlayerPrefs.SetString("Texture_Type", "Desert");
            SceneManager.LoadScene(activeBuildIndex - 3);
        }
        else if (currentSceneID == 4 || currentSceneID == 5 || currentSceneID == 6) {
            PlayerPrefs.SetString("Texture_Type", "Desert");
            SceneManager.LoadScene(activeBuildIndex + 1);
        }
        else if (currentSceneID == 7) {
            PlayerPrefs.SetString("Texture_Type", "Snow");
            SceneManager.LoadScene(activeBuildIndex - 3);
        }
        else if (currentSceneID == 8 || currentSceneID == 9 || currentSceneID == 10) {
            PlayerPrefs.SetString("Texture_Type", "Snow");
            SceneManager.LoadScene(activeBuildIndex + 1);
        }
    }

    //Loading player image from Photo Gallery
	public void SetPlayerImage(){
		Texture2D imageTexture = ProfileImage.LoadImageFile();
		if(imageTexture != null){
			// The sprite covers the whole texture, with its pivot at the bottom-left corner.
			Sprite sprite = Sprite.Create (imageTexture, new Rect (0f, 0f, imageTexture.width, imageTexture.height), Vector2.zero);			
			playerImage.sprite = sprite;
			// Relies on playerCarIndex, which Start sets before calling this method.
			images.transform.GetChild (playerCarIndex).GetComponent<Image> ().sprite = sprite;
			playerImage.sprite = sprite;
		}
    }        

    private IEnumerator BlinkPlayerText(){
        // Captures the starting color so that only the alpha toggles, and the text returns to its
        // original RGB.
        Color textColor = names.transform.GetChild(FinishLine.playerCarPosition - 1).GetComponent<Text>().color;
        // Loops until stopped by StopCoroutine or until the object is disabled or destroyed,
        // toggling visibility every half second.
        while (true) {
            names.transform.GetChild (FinishLine.playerCarPosition - 1).GetComponent<Text> ().color = new Color (textColor.r, textColor.g, textColor.b, 0);
            yield return new WaitForSeconds(0.5f);
            names.transform.GetChild (FinishLine.playerCarPosition - 1).GetComponent<Text> ().color = new Color (textColor.r, textColor.g, textColor.b, 1);
            yield return new WaitForSeconds(0.5f);
        }
    }

	private void AssignPlayerPosition(){
		if (FinishLine.playerCarPosition == 1) {
			playerPositionText.text = "1st";
		} else if (FinishLine.playerCarPosition == 2) {
			playerPositionText.text = "2nd";
		} else if (FinishLine.playerCarPosition == 3) {
			playerPositionText.text = "3rd";
		} else {
			// Every position from 4 upward gets the "th" suffix, e.g. 4 becomes "4th".
			playerPositionText.text = FinishLine.playerCarPosition + "th";
		}
	}
}
