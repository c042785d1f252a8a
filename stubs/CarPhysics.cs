// Stand-ins for the car-physics assets (Realistic Car Controller and RGSK): the fields the game
// sets and reads. Nothing is simulated; the host moves the cars.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float engineTorque = 2000f;
    public float brakeTorque = 2000f;
}

public class RCC_AICarController : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour { }

public class RCC_Settings : ScriptableObject
{
    public enum BehaviorType { Simulator, Racing, SemiArcade, Drift, Fun, Custom }
    public BehaviorType behaviorType;
}

namespace RGSK
{
    public class Car_Controller : MonoBehaviour
    {
        public bool controllable;
    }
}
