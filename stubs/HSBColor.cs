// Replacement for the colour picker's HSBColor: hue, saturation and brightness in 0..1, turned
// into RGB.
using UnityEngine;

public struct HSBColor
{
    public float h, s, b, a;

    public HSBColor(float h, float s, float b, float a = 1f)
    {
        this.h = h; this.s = s; this.b = b; this.a = a;
    }

    public Color ToColor()
    {
        float hue = (h % 1f + 1f) % 1f * 6f;
        int sector = (int)hue % 6;
        float f = hue - (int)hue;
        float p = b * (1 - s), q = b * (1 - s * f), t = b * (1 - s * (1 - f));
        switch (sector)
        {
            case 0: return new Color(b, t, p, a);
            case 1: return new Color(q, b, p, a);
            case 2: return new Color(p, b, t, a);
            case 3: return new Color(p, q, b, a);
            case 4: return new Color(t, p, b, a);
            default: return new Color(b, p, q, a);
        }
    }
}
