using UnityEngine;

public static class AspectRatio
{
    /// <summary>
    /// The width to height ratio in lowest terms; 1080x1920 gives (9, 16).
    /// </summary>
    public static Vector2 GetAspectRatio(int width, int height)
    {
        int a = width, b = height;
        while (b != 0)
        {
            int t = a % b;
            a = b;
            b = t;
        }
        return new Vector2(width / a, height / a);
    }
}
