using UnityEngine;

public class reseter : MonoBehaviour
{
    public GameObject car1;
    public GameObject car2;
    public GameObject car3;
    public GameObject car4;
    public GameObject car5;

    // Start is called once before the first execution of Update after the MonoBehaviour is created
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// This sets each car's world rotation to zero but leaves position untouched. An unassigned car
    /// throws here, so the cars after it stay unchanged.
    /// </summary>
    public void Ressett()
    {
        car1.transform.eulerAngles = new Vector3(0,0,0);
        car2.transform.eulerAngles = new Vector3(0,0,0);
        car3.transform.eulerAngles = new Vector3(0,0,0);
        car4.transform.eulerAngles = new Vector3(0,0,0);
        car5.transform.eulerAngles = new Vector3(0,0,0);

    }
}
