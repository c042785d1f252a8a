using UnityEngine;

public class FreeroamCars : MonoBehaviour
{
    public GameObject[] cars;
    public GameObject spawnPoint;
    public int index;

    // Use this for initialization
    void Start()
    {
        // selectionIndex must be a valid index into cars, else Start throws.
        index = CarSelection.selectionIndex;
        cars[index].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
