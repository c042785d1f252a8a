using UnityEngine;

public class Testing : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Logs each trigger entry, needing a trigger collider on one of the two objects.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        Debug.Log("Collision");
    }
}
