using UnityEngine;

public class testclick : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Logs whenever this object's 2D collider is clicked.
        if (UtilityAds.isClicked_2D(GetComponent<Collider2D>()))
        {
            Debug.Log("SDSDs");
        }
    }
}
