/*
 * Spawns the race grid when the scene starts. It loads the saved profile, hides every child of
 * this object, and places noOfOpponentCars random opponent prefabs on the first spawn points, with
 * torque rising by grid slot. The selected player car goes on the next point and takes the profile
 * username; each opponent gets a name from a JSON list.
 */
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SpawnPlayerCar : MonoBehaviour
{
    private string path;
    private string jsonString;
    public static int totalNoOfCars = 6;

    public int noOfOpponentCars;
    List<GameObject> cars;

    public GameObject spawnPoints;

    public Upgrades ug;

    public GameObject[] playerCars;
    public GameObject[] opponentCars;
    public Profile profile;
    private int _carIndex;


    // Start is called before the first frame update
    void Start()
    {
        path = Application.streamingAssetsPath + "/EnemyNames.json";
        profile = GameObject.Find("GameManager").GetComponent<Profile>();
        ug = GameObject.Find("GameManager").GetComponent<Upgrades>();


        profile.LoadData();

        cars = new List<GameObject>();

        // This saved index picks the player prefab and also the acceleration upgrade value added
        // to every opponent's torque.
        _carIndex = PlayerPrefs.GetInt("Selected_Car");

        spawnPoints = GameObject.Find("Spawn Points");

        foreach (Transform child in transform)
        {
            cars.Add(child.gameObject);
            child.gameObject.SetActive(false);
        }

        // Opponent i takes spawn child i and the player takes child noOfOpponentCars, so Spawn
        // Points needs at least noOfOpponentCars + 1 children.
        for (int i = 0; i < noOfOpponentCars; i++)
        {
            var randomIndex = Random.Range(0, opponentCars.Length);
            GameObject OpponentCar = Instantiate(opponentCars[randomIndex], spawnPoints.transform.GetChild(i).transform.position, spawnPoints.transform.rotation);
            // Integer Random.Range(-1, 1) yields -1 or 0; e.g. i = 2 with an acceleration value of
            // 300 gives 399 or 400, so cars further back get more torque.
            OpponentCar.GetComponent<RCC_CarControllerV3>().engineTorque = i * 50 + Random.Range(-1, 1) + AllUpgrades.currentAcceleration[_carIndex];
            OpponentCar.GetComponent<RCC_CarControllerV3>().brakeTorque = OpponentCar.GetComponent<RCC_CarControllerV3>().engineTorque * 2f;
            OpponentCar.name = GetRandomName();
        }

        GameObject playerCar = Instantiate(playerCars[_carIndex], spawnPoints.transform.GetChild(noOfOpponentCars).position, spawnPoints.transform.rotation);
        playerCar.name = profile.username != string.Empty ? profile.username : "Username";

    }

    // Update is called once per frame
    void Update()
    {
    }

    private string GetRandomName()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, streaming assets sit inside the compressed package, so they are read
            // through WWW rather than File; the empty loop blocks until the read finishes.
            WWW reader = new WWW(path);
            while (!reader.isDone)
            {
            }
            jsonString = reader.text;

        }
        else
        {
            jsonString = System.IO.File.ReadAllText(path);

        }
        // The file is read and parsed again on each call, which is once per opponent.
        JSONNode js = JSON.Parse(jsonString);
        int count = js["names"].Count;
        return js["names"][Random.Range(0, count)];
    }

}
