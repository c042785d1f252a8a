/*
 * Holds a static flag, pauseCameraMovement, read and set through the class.
 */
using UnityEngine;

public class CameraRotationAroundCar : MonoBehaviour
{
    public static bool pauseCameraMovement;
}
