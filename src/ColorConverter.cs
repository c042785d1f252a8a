/*
 * Makes an opaque colour with random red, green and blue in 0..1.
 */
using UnityEngine;

public static class ColorConverter
{
    public static Color RandomColor()
    {
        return new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), 1f);
    }
}
