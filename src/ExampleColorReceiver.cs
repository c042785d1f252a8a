/*
 * Applies a received HSBColor to a car's material and draws the colour's hex code on screen on
 * each GUI pass.
 */
using UnityEngine;

public class ExampleColorReceiver : MonoBehaviour
{

    public MeshRenderer carColor;
    Color color;
    void OnColorChange(HSBColor color)
    {
     
        carColor.material.SetColor("_BaseColor", color.ToColor());

        this.color = color.ToColor();
    }

     void OnGUI()
     {
         var rect = Camera.main.pixelRect;
         Rect labelRect = new Rect(rect.center.x+rect.height/6f+50f,rect.center.y, 100, 100);
         GUI.Label(labelRect, "#" + ToHex(color.r) + ToHex(color.g) + ToHex(color.b));
     }
     string ToHex(float n)
     {
         // Scales the 0–1 channel to 0–255, truncates, and pads the hex to two digits; for example
         // 0.5 gives 127, written "7F".
         return ((int)(n * 255f)).ToString("X").PadLeft(2, '0');
     }
}
