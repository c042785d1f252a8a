using UnityEngine;

/// <summary>
/// A car's race state: its place, lap, wrong-way flag, whether it reached the curve's end this lap,
/// and its finishing time.
/// </summary>
public class CarPosition : MonoBehaviour
{
    public int carPosition;
    public int currentLap;
    public bool wrongWay;
    public bool distanceCompleted;
    public float raceTime;
}
