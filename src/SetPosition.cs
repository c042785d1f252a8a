/*
 * Builds the race standings panel from a car order that the GetDistanceFromBezier component on the
 * "BezierCurve" object keeps. Each FixedUpdate copies that order, writes each car's name into the
 * matching row, and moves the position slider to the player's row. It then finds the row of the
 * car tagged "Player" and picks two nearby rows as opponents. Rows are scaled and faded by their
 * role. The Text, RectTransform and anchoredPositionX arrays are indexed by race position, so each
 * needs at least as many entries as there are cars.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class SetPosition : MonoBehaviour
{
	public string[] carNames;
	public Text[] carsTexts;
    public RectTransform[] textParents;
    public Text[] carPositionTexts;
    public float[] anchoredPositionX;
    public GameObject playerObj;
    public Text playerPosText;
    public Text playerNameText;
    public RectTransform positionSlider;
    public Text playerPosition;
    public Text totalCars;
    public Text totalLaps;
    public Text playerLap;
    public GameObject bezierCurve;
    private List<GameObject> cars;
    public int firstOpponentID;
    public int secondOpponentID;
    public int playerID;

	private void Start()
	{
        bezierCurve = GameObject.Find("BezierCurve");
        // PlayerPrefs falls back to 3 laps when "Total_Laps" was never saved.
        totalLaps.text = "/ " + PlayerPrefs.GetInt("Total_Laps", 3).ToString();
        cars = new List<GameObject>(carsTexts.Length);
        carNames = new string[carsTexts.Length];
        for (int i = 0; i < cars.Count; i++)
        {
            carNames[i] = cars[i].name;
            carsTexts[i].text = carNames[i];
        }
	}

    void FixedUpdate()
    {
        playerPosition.text = bezierCurve.GetComponent<GetDistanceFromBezier>().playerPosition.ToString();
        // The list is copied each tick, so later reads in this method use one consistent order.
        cars = new List<GameObject>(bezierCurve.GetComponent<GetDistanceFromBezier>().cars);
        // This runs before the loop updates playerID, so the slider uses the player row found in
        // the previous tick.
        ArrangeSlider(playerID);
        for(int i = 0; i < cars.Count; i++)
        {
            carNames[i] = cars[i].name;
            carsTexts[i].text = carNames[i];

            if(cars[i].tag == "Player")
            {
                playerID = i;
                // Opponents are the rows next to the player, or the next two rows away from an
                // end. With 5 cars, player at 2 gives 3 and 1, at 0 gives 1 and 2, and at 4 gives
                // 3 and 2.
                if(i > 0 && i < cars.Count - 1)
                {
                    firstOpponentID = i + 1;
                    secondOpponentID = i - 1;
                }
                else if( i == 0)
                {
                    firstOpponentID = i + 1;
                    secondOpponentID = i + 2;
                    
                }
                else if(i == cars.Count - 1)
                {
                    firstOpponentID = i - 1;
                    secondOpponentID = i - 2;

                }
                    
                // A lap counter of 0 is shown as lap 1.
                if(cars[i].GetComponent<CarPosition>().currentLap == 0)
                {
                    playerLap.text = "1";
                }
                else
                {
                    playerLap.text = cars[i].GetComponent<CarPosition>().currentLap.ToString();

                }
            }
            if(i == playerID)
            {
                textParents[i].localScale = new Vector3(1.3f, 1.3f, 1.3f);
                // The name text's colour, with only alpha changed, is copied to the position text
                // too, so both texts in a row share the same RGB.
                Color c = carsTexts[i].color;
                c.a = 1f;
                carsTexts[i].color = c;
                carPositionTexts[i].color = c;
            }
            else if(i == firstOpponentID || i == secondOpponentID)
            {
                textParents[i].localScale = new Vector3(1, 1, 1);
                Color c = carsTexts[i].color;
                c.a = 0.5f;
                carsTexts[i].color = c;
                carPositionTexts[i].color = c;
            }
            else
            {
                textParents[i].localScale = new Vector3(0.8f, 0.8f, 0.8f);
                Color c = carsTexts[i].color;
                c.a = 0.3f;
                carsTexts[i].color = c;
                carPositionTexts[i].color = c;
            }

        }
    }

    private void ArrangeSlider(int playerID)
    {
        Vector2 tempPos = positionSlider.anchoredPosition;
        tempPos.x = anchoredPositionX[playerID];
        positionSlider.anchoredPosition = tempPos;
    }

}
