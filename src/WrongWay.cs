/*
 * Shows or hides the wrong-way text from the CarPosition on the Player-tagged car, but only after
 * a three-second delay and once the current lap is no longer 0.
 */
using System.Collections;
using UnityEngine;

public class WrongWay : MonoBehaviour
{
    public CarPosition carPos;
    public GameObject wrongWayText;
    public bool enableChecking;


    /// <summary>
    /// A method to Start
    /// </summary>
    private void Start()
    {
        // Needs an object tagged Player that carries CarPosition when Start runs; if none is
        // found, GetComponent is called on null and throws.
        carPos = GameObject.FindGameObjectWithTag("Player").GetComponent<CarPosition>();
        StartCoroutine(EnableChecking());
    }

    /// <summary>
    /// A method to Fixed Update
    /// </summary>
    private void FixedUpdate()
    {
        if (enableChecking)
        {
            if (carPos.currentLap != 0)
            {
                StopCoroutine(EnableChecking());
                if (carPos.wrongWay)
                {
                    wrongWayText.SetActive(true);
                }
                else
                {
                    wrongWayText.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// A method to  Enable Checking
    /// </summary>
    private IEnumerator EnableChecking()
    {
        yield return new WaitForSeconds(3f);
        enableChecking = true;
    }
}
