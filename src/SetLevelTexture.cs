/*
 * Holds a static currentSceneID shared through the class.
 */
using UnityEngine;

public class SetLevelTexture : MonoBehaviour
{
    public static int currentSceneID;
}
