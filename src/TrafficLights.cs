using UnityEngine;

public class TrafficLights : MonoBehaviour
{
    public float timer;
    public GameObject redLight, yellowLight, greenLight;
    // Start is called before the first frame update
    void Start()
    {
        redLight.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // The cycle is 25 seconds: red from 7, yellow from 15, then green at 25 while the timer
        // restarts.
        timer += Time.deltaTime;
        if(timer>=7f && timer<15f)
        {
            greenLight.SetActive(false);
            redLight.SetActive(true);
        }
        if(timer>=15)
        {
            redLight.SetActive(false);
            yellowLight.SetActive(true);
        }
        if(timer>=25)
        {
            yellowLight.SetActive(false);
            greenLight.SetActive(true);
            // Time past 25 is dropped rather than carried into the next cycle.
            timer = 0;
        }
    }
}
