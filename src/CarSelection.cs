/*
 * Holds one static selection index shared through the class.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour
{
    public static int selectionIndex;
}
