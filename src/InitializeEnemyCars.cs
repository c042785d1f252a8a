/*
 * Sets up an AI opponent at start: it looks up its controller and the Upgrades component, paints
 * the assigned material a random colour, labels the car with its object name, and enables AI
 * driving three seconds later.
 */
using UnityEngine;
using TMPro;

public class InitializeEnemyCars : MonoBehaviour
{
    private int _currentCarIndex;
    public Upgrades upgrades;
    public Material carMesh;
    public Color randomColor;
    public TextMeshPro positionText;
    public TextMeshPro nameText;
    public float topSpeed;
    public float engineTorque;
    public float brakeTorque;
    private RCC_CarControllerV3 rcc;
    
    // Start is called before the first frame update
    void Start()
    {
        rcc = GetComponent<RCC_CarControllerV3>();
        upgrades = GameObject.Find("GameManager").GetComponent<Upgrades>();
        randomColor = ColorConverter.RandomColor();
        carMesh.SetColor("_BaseColor", randomColor);
        nameText.text = this.name;
        AssignUpgrades();
        Invoke("EnableAIDriving",3);
    }

    void EnableAIDriving()
    { 
        GetComponent<RCC_AICarController>().enabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        // Shows the race position that GetDistanceFromBezier writes into this car's CarPosition on
        // each physics step.
        positionText.SetText(GetComponent<CarPosition>().carPosition.ToString());
    }


    private void AssignUpgrades()
    {
      
       
    }
}
