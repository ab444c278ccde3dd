/*
 * Builds Unity colors from packed hex integers, converts between HSV and RGB, and offers alpha and
 * gray helpers plus fixed colors for sync objects and event messages. The by-value alpha helpers
 * change and return a copy, while the ref overloads change the caller's own variable.
 */
using UnityEngine;

/// <summary>
/// Soldanex color class.
/// </summary>
public class SoldanexColor
{
    /// <summary>
    /// Reads the integer as RRGGBBAA with red in the highest byte: 0x11223344 gives r 0x11, g 0x22,
    /// b 0x33, a 0x44.
    /// </summary>
    public static Color32 GetFromHex32(uint hex)
    {
        byte r = (byte)(hex >> 24);
        byte g = (byte)((hex >> 16) & 0xFF);
        byte b = (byte)((hex >> 8) & 0xFF);
        byte a = (byte)((hex) & 0xFF);

        return new Color32(r, g, b, a);
    }

    /// <summary>
    /// Reads RRGGBB with alpha fixed at 255; any bits above the lowest 24 are dropped by the byte
    /// cast on red.
    /// </summary>
    public static Color32 GetFromHex24(uint hex)
    {
        byte r = (byte)(hex >> 16);
        byte g = (byte)((hex >> 8) & 0xFF);
        byte b = (byte)((hex) & 0xFF);
        return new Color32(r, g, b, 255);
    }

    public static Color GetSyncObjectColor()
    {
        return Color.yellow;
    }
    /// <summary>
    /// eStart maps to red and eStop to green; every other message gets blue.
    /// </summary>
    public static Color GetEventColor(eEventMessage message)
    {
        if (message == eEventMessage.eStart) 
            return Color.red;
        if (message == eEventMessage.eStop) 
            return Color.green;
        return Color.blue;
    }
    public static void SetAlpha(ref Color c, float alpha)
    {
        c.a = alpha;
    }
    public static Color WhiteAlpha(float alpha)
    {
        return ColorWithAlpha(Color.white, alpha);
    }
    public static Color ColorWithAlpha(Color color, float alpha)
    {
        color.a = alpha;
        return color;
    }
    public static Color ColorWithAlpha(Color color , Color alphaColor)
    {
        color.a = alphaColor.a;
        return color;
    }

    public static void SetColorWithoutAlpha(ref Color dst, Color src)
    {
        dst = new Color(src.r, src.g, src.b, dst.a);
    }

    public static Color Gray(float grayScale)
    {
        return new Color(grayScale, grayScale, grayScale);
    }


    /// <summary>
    /// Takes hue in degrees and saturation and value in 0..1, with zero saturation returning gray.
    /// The sector i is the truncated hue/60 wrapped by % 6 and f the fraction within it, e.g. hue
    /// 90, s 1, v 1 gives i 1, f 0.5, q 0.5, p 0 and so (0.5, 1, 0).
    /// </summary>
    public static Color HSVtoRGB(float hue, float saturation, float val)
    {
        if (saturation <= 0.0f)
            return new Color(val, val, val);

        int i = (int)hue / 60 % 6;
        float f = hue / 60.0f - i;
        float p = val * (1.0f - saturation);
        float q = val * (1.0f - f * saturation);
        float t = val * (1.0f - (1.0f - f) * saturation);
        if (i == 0)
            return new Color(val, t, p);
        else if (i == 1)
            return new Color(q, val, p);
        else if (i == 2)
            return new Color(p, val, t);
        else if (i == 3)
            return new Color(p, q, val);
        else if (i == 4)
            return new Color(t, p, val);
        else if (i == 5)
            return new Color(val, p, q);
        else
            return Color.white;
    }

    /// <summary>
    /// Writes H in degrees and S and V in 0..1; equal channels give hue 0. Example: (1, 0.5, 0) has
    /// max 1 and min 0, takes the red branch with H = 60 * 0.5 = 30, and gives S 1 and V 1.
    /// </summary>
    public static void RGBtoHSV(Color color, out float H, out float S, out float V)
    {
        var max = Mathf.Max(color.r, Mathf.Max(color.g, color.b));
        var min = Mathf.Min(color.r, Mathf.Min(color.g, color.b));

        if (max - min < Mathf.Epsilon)
            H = 0.0f;
        else if (color.r >= color.g && color.r > color.b)
            H = 60.0f * (color.g - color.b) / (max - min);
        else if (color.g > color.b && color.g > color.r)
            H = 60.0f * (color.b - color.r) / (max - min) + 120.0f;
        else
            H = 60.0f * (color.r - color.g) / (max - min) + 240.0f;
        // The red branch goes negative when blue exceeds green, e.g. (1, 0, 0.5) gives -30,
        // wrapped here to 330.
        if (H < 0.0f)
            H += 360.0f;
        if (max < Mathf.Epsilon)
            S = 1.0f;
        else
            S = (max - min) / max;
        V = max;
    }
}
