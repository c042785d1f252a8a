/*
 * Runs the race clock and handles cars passing through the finish trigger. An entry counts a lap
 * using the distanceCompleted flag that GetDistanceFromBezier sets, and if the car is already on
 * its last lap it also records that car's time. When the player finishes, the standings are copied
 * into static arrays, the race cameras and UI are switched off, and the main menu loads two
 * seconds later. A blocking object is off while the player is inside the trigger and comes back a
 * second after the player leaves.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class FinishLine : MonoBehaviour
{
    public int totalLaps;
    public int totalCars;
    public float[] currentDistance;
    public float[] cachedDistance;
    public float raceTimer;
    public string timerFormatted;
    public GetDistanceFromBezier curve;
    public GameObject rccCamera;
    public GameObject raceFinCamera;
    public GameObject loadingScreenUI;
    public GameObject playerRestricter;
    public Text raceTimerText;
    /// <summary>
    /// Static, so the results survive the scene change to the main menu; sized by
    /// SpawnPlayerCar.totalNoOfCars, not by this component's totalCars.
    /// </summary>
    public static string[] carNames = new string[SpawnPlayerCar.totalNoOfCars];
    public static float[] raceTimerToDisplay = new float[SpawnPlayerCar.totalNoOfCars];
    public static int playerCarPosition;
    public Profile profile;
    // Start is called before the first frame update
    void Start()
    {
        profile = GameObject.Find("GameManager").GetComponent<Profile>();
        profile.LoadData();

        rccCamera = FindObjectOfType<RCC_Camera>().gameObject;
        raceTimerText = GameObject.Find("RaceTimer").GetComponent<Text>();
        // Uses the same key and default as GetDistanceFromBezier, so both agree on the lap count.
        totalLaps = PlayerPrefs.GetInt("Total_Laps", 3);

        profile.racesStarted++;
        profile.SaveData();
    }

    // Update is called once per frame
    void Update()
    {
        raceTimer += Time.deltaTime;

        TimeSpan t = TimeSpan.FromSeconds(raceTimer);

        // Example: 75.5 seconds gives minutes 1, seconds 15 and milliseconds 500, shown as
        // 01:15:500.
        timerFormatted = string.Format("{0:D2}:{1:D2}:{2:D2}", t.Minutes, t.Seconds, t.Milliseconds);
        raceTimerText.text = timerFormatted;
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            playerRestricter.SetActive(false);
        }

        // Checked before the lap increment below, so a car finishes when it enters while already
        // on lap totalLaps.
        if (other.gameObject.GetComponent<CarPosition>().currentLap == totalLaps)
        {
            other.gameObject.GetComponent<CarPosition>().raceTime = raceTimer;

            if (other.tag == "Player")
            {
                // curve.cars is kept sorted by distance, so index i plus one is each car's
                // finishing order at this moment.
                for (int i = 0; i < curve.cars.Count; i++)
                {
                    carNames[i] = curve.cars[i].name;
                    raceTimerToDisplay[i] = curve.cars[i].GetComponent<CarPosition>().raceTime;
                    if (curve.cars[i].tag == "Player")
                    {
                        playerCarPosition = i + 1;
                    }
                }

                if (curve.playerPosition == 1)
                {
                    Debug.Log("YOU WIN");
                }
                else
                {
                    Debug.Log("You Lose");
                }

                AppConstants.lastScene = LastScene.Race;

                GameObject.Find("RCCCanvas").SetActive(false);
                GameObject.Find("UI Components").SetActive(false);

                rccCamera.SetActive(false);
                raceFinCamera.SetActive(true);
                Invoke("LoadLevelSelection", 2);
            }
        }

        if (other.gameObject.GetComponent<CarPosition>().distanceCompleted)
        {
            Debug.Log("The finish line has been crossed");
            other.gameObject.GetComponent<CarPosition>().currentLap++;
            other.gameObject.GetComponent<CarPosition>().distanceCompleted = false;
        }
      
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            Invoke("EnableRestricter", 1);
        }
    }

    void EnableRestricter()
    {
        playerRestricter.SetActive(true);
    }
    void LoadLevelSelection()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
