using UnityEngine;

public class UtilityPolygon : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Public and parameterless so a UI Button's OnClick can call it.
    /// </summary>
    public void sds(){
        Debug.Log("sds");

    }

}
