/*
 * Ranks the race cars by how far they have travelled along a spline track. Start gathers the enemy
 * cars and then the player, and reads the track length. While the player has not passed the lap
 * limit, each FixedUpdate projects every car onto the curve and combines its lap and its distance
 * along the curve into a total. It then flags wrong-way driving and completed laps on each car's
 * CarPosition and sorts the cars leader first. FinishLine reads the sorted list and the flags.
 */
using System.Collections.Generic;
using BansheeGz.BGSpline.Components;
using BansheeGz.BGSpline.Curve;
using UnityEngine;
using UnityEngine.UI;

public class GetDistanceFromBezier : MonoBehaviour
{
    private BGCcMath math;
    public int totalCars = 6;
    public static int TOTAL_LAPS;
    Dictionary<float, int> positionAndLaps;
    int currentOverallLap;
    public int playerPosition;
    
    public float[] totalDistanceTravelled;
    private RCC_AICarController[] rccAI;
    public float totalDistance;
    private int[] currentLap;
    public List<GameObject> cars;

    public BGCurve curve;

    private BGCurvePointI[] points;

    public float[] wrongWayDistance;
    public float[] cachedDistance;
    public float[] carDistance;
    private Vector3[] carPositionsInVector;
    public CarPosition[] carPos;
    // Start is called before the first frame update

    void Start()
    {
        TOTAL_LAPS = PlayerPrefs.GetInt("Total_Laps", 3);

        positionAndLaps = new Dictionary<float, int>(totalCars);
        totalDistanceTravelled = new float[totalCars];
        rccAI = new RCC_AICarController[totalCars - 1];
        currentLap = new int[totalCars];
        cars = new List<GameObject>(totalCars);
        carPos = new CarPosition[totalCars];
        wrongWayDistance = new float[totalCars];
        carDistance = new float[totalCars];
        cachedDistance = new float[totalCars];
        carPositionsInVector = new Vector3[totalCars];

        math = GetComponent<BGCcMath>();
        curve = GetComponent<BGCurve>();
        
        cars.AddRange(GameObject.FindGameObjectsWithTag("Enemy"));

        cars.Add(GameObject.FindGameObjectWithTag("Player"));

        for (int i = 0; i < cars.Count; i++)
        {
            carPos[i] = cars[i].GetComponent<CarPosition>();
        }

        totalDistance = math.GetDistance();
    }

    void FixedUpdate()
    {
        if (GameObject.FindGameObjectWithTag("Player").GetComponent<CarPosition>().currentLap <= TOTAL_LAPS) {
            if (cars == null) {
                cars.AddRange (GameObject.FindGameObjectsWithTag ("Enemy"));
                cars.Add (GameObject.FindGameObjectWithTag ("Player"));
            }

            for (int i = 0; i < cars.Count; i++) {
                carPos [i] = cars [i].GetComponent<CarPosition> ();
            }

            // Gives the highest lap in the array as filled on the previous step; CurrentLap also
            // writes that value into the array's first slot.
            currentOverallLap = CurrentLap (currentLap);

            // Positions come from the list order left by the previous step's sort, so they trail
            // the distances computed below by one physics step.
            for (int i = 0; i < cars.Count; i++) {
                carPos [i].carPosition = i + 1;

                if (cars [i].tag == "Player") {
                    playerPosition = i + 1;
                }
            }

            for (int i = 0; i < cars.Count; i++) {
                currentLap [i] = cars [i].GetComponent<CarPosition> ().currentLap;
            }

            for (int i = 0; i < cars.Count; i++) {
                cachedDistance [i] = carDistance [i];
                carPositionsInVector [i] = math.CalcPositionByClosestPoint (cars [i].transform.position, out carDistance [i]);
                // Example: on a track 500 units long, a car on lap 2 that is 120 units along the
                // curve gets 500 * 2 + 120 = 1120.
                totalDistanceTravelled [i] = totalDistance * currentLap [i] + carDistance [i];
            }

            for (int i = 0; i < cars.Count; i++)
            {
                // A lap counts as complete only when the projected point sits exactly at the end
                // of the curve on two consecutive steps and the car is not flagged as going the
                // wrong way.
                if (carDistance [i] == totalDistance && !cars [i].GetComponent<CarPosition> ().wrongWay && cachedDistance [i] == carDistance [i]) {
                    cars [i].GetComponent<CarPosition> ().distanceCompleted = true;
                }

                if (carDistance [i] > cachedDistance [i]) {
                    wrongWayDistance [i] = carDistance [i];
                }
            }

            for (int i = 0; i < cars.Count; i++) {
                // Moving backwards along the curve sets the wrong-way flag unless the projection
                // is at either end of the curve; for example a drop from 200 to 195 sets it.
                if (carDistance [i] < cachedDistance [i] && carDistance [i] != 0 && carDistance [i] != totalDistance) {
                    cars [i].GetComponent<CarPosition> ().wrongWay = true;
                } else {
                    cars [i].GetComponent<CarPosition> ().wrongWay = false;
                }
            }

            int k, j;
            float key, distanceKey;
            GameObject carKey;
            // Insertion sort in descending order of total distance that moves cars and carDistance
            // along with each total. Only strictly smaller entries are shifted, so ties keep their
            // order. Example: 800, 1120, 950 become 1120, 950, 800.
            for (j = 1; j < totalDistanceTravelled.Length; j++) {
                key = totalDistanceTravelled [j];
                carKey = cars [j];
                distanceKey = carDistance [j];
                for (k = j - 1; (k >= 0) && (totalDistanceTravelled [k] < key); k--) {
                    totalDistanceTravelled [k + 1] = totalDistanceTravelled [k];
                    cars [k + 1] = cars [k];
                    carDistance [k + 1] = carDistance [k];
                }
                totalDistanceTravelled [k + 1] = key;
                cars[k+1]=carKey;
                carDistance [k + 1] = distanceKey;
            }
        }
    }

    /// <summary>
    /// Returns the largest lap in the array and stores it in the first element, which changes the
    /// caller's array; an empty array throws.
    /// </summary>
    public static int CurrentLap(int[] laps) {
        for (int i = 0; i < laps.Length; i ++) {
            if (laps [0] < laps [i]) {
                laps [0] = laps [i];
            }
        }
        return laps [0];
    }
}
