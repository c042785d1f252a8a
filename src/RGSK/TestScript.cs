using UnityEngine;
using UnityEngine.UI;

namespace RGSK
{
    public class TestScript : MonoBehaviour
    {
        public Car_Controller carController;

        // Start is called before the first frame update
        void Start()
        {
            // Lets the car take input as soon as the scene starts.
            carController.controllable = true;
        }

        // Update is called once per frame
        void Update()
        {

        }
    }
}
