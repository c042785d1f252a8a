using System.IO;
using UnityEngine;

public class ProfileImage : MonoBehaviour
{
    /// <summary>
    /// The player's picture chosen from the gallery and saved under persistentDataPath, or null
    /// when none is saved.
    /// </summary>
    public static Texture2D LoadImageFile()
    {
        string path = Application.persistentDataPath + "/ProfileImage.png";
        if (!File.Exists(path))
        {
            return null;
        }
        Texture2D texture = new Texture2D(2, 2);
        return texture.LoadImage(File.ReadAllBytes(path)) ? texture : null;
    }
}
