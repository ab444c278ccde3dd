/*
 * xUnit tests for the colour, bounds and enum helpers: hex unpacking and HSV round trips, x-y
 * containment and edge checks on Bounds, choosing among overlapping boxes, growing bounds, and
 * enum parsing, naming and cycling. Log text is checked through Helpers.Logged, and float results
 * through Near or a three-place Assert.Equal.
 */
using System;
using UnityEngine;
using Xunit;
using static Helpers;

public class ColorTests
{
    /// <summary>
    /// Hue is compared in degrees and saturation and value in 0 to 1, each to three decimal places.
    /// </summary>
    static void Hsv(float h, float s, float v, Color color)
    {
        float hh, ss, vv;
        SoldanexColor.RGBtoHSV(color, out hh, out ss, out vv);
        Assert.Equal(h, hh, 3);
        Assert.Equal(s, ss, 3);
        Assert.Equal(v, vv, 3);
    }

    [Fact]
    public void HexHsvAndAlpha()
    {
        // The packed value is read with the highest byte first, as r, g, b, a.
        var c32 = SoldanexColor.GetFromHex32(0x11223344);
        Assert.Equal(new byte[] { 0x11, 0x22, 0x33, 0x44 }, new[] { c32.r, c32.g, c32.b, c32.a });
        // The 24-bit form fills r, g and b the same way and sets alpha to 255.
        var c24 = SoldanexColor.GetFromHex24(0xAABBCC);
        Assert.Equal(new byte[] { 0xAA, 0xBB, 0xCC, 255 }, new[] { c24.r, c24.g, c24.b, c24.a });

        // Converting HSV to RGB and back gives the same triple.
        Hsv(200, 0.5f, 0.8f, SoldanexColor.HSVtoRGB(200, 0.5f, 0.8f));
        Hsv(60, 1, 1, new Color(1, 1, 0));
        Hsv(300, 1, 1, new Color(1, 0, 1));
        // Hue 330 comes back as 330, not as -30.
        Hsv(330, 1, 1, SoldanexColor.HSVtoRGB(330, 1, 1));
        Hsv(180, 1, 1, new Color(0, 1, 1));

        var half = SoldanexColor.ColorWithAlpha(Color.red, 0.5f);
        Assert.Equal(new[] { 1f, 0f, 0f, 0.5f }, new[] { half.r, half.g, half.b, half.a });
        // The second overload takes its alpha from the second colour.
        Assert.Equal(0.25f, SoldanexColor.ColorWithAlpha(Color.blue, new Color(1, 1, 1, 0.25f)).a);
    }

    [Fact]
    public void GreyHasNoHue()
    {
        // With zero saturation the hue has no effect and every channel equals v.
        var grey = SoldanexColor.HSVtoRGB(123, 0, 0.4f);
        Assert.Equal(new[] { 0.4f, 0.4f, 0.4f }, new[] { grey.r, grey.g, grey.b });
        Hsv(0, 0, 0.4f, grey);
        // Black reports saturation 1, not 0, with hue 0 and value 0.
        Hsv(0, 1, 0, new Color(0, 0, 0));
    }
}

public class BoundsTests
{
    /// <summary>
    /// Spans -1 to 1 on every axis.
    /// </summary>
    static readonly Bounds Box = new Bounds(Vector3.zero, new Vector3(2, 2, 2));

    [Fact]
    public void ContainsEdgesAndGrid()
    {
        // Only x and y are tested, so z = 9 is inside, and x = 1 on the edge counts as inside.
        Assert.True(SoldanexBounds.ContainsXy(Box, new Vector3(1, -1, 9)));
        Assert.False(SoldanexBounds.ContainsXy(Box, new Vector3(1.1f, 0, 0)));
        Assert.True(SoldanexBounds.IsOnEdgeXy(Box, new Vector3(1, 0.5f, 0)));
        // The edge test allows a small tolerance, so x = 1.00005 at the corner still counts.
        Assert.True(SoldanexBounds.IsOnEdgeXy(Box, new Vector3(1.00005f, 1, 0)));
        Assert.False(SoldanexBounds.IsOnEdgeXy(Box, new Vector3(0.5f, 0.5f, 0)));
        Assert.False(SoldanexBounds.IsOnEdgeXy(Box, new Vector3(1, 1.1f, 0)));
        // Cells count from the min corner in steps of 0.5: (0.5 + 1) / 0.5 = 3 for x and (-0.5 +
        // 1) / 0.5 = 1 for y.
        Assert.Equal(new Veci2(3, 1), SoldanexBounds.CalcGridXy(Box, new Vector3(0.5f, -0.5f, 0), 0.5f));
    }

    [Fact]
    public void NearestContainingBounds()
    {
        var boxes = new[] { Box, new Bounds(new Vector3(1, 0, 0), new Vector3(2, 2, 2)), new Bounds(new Vector3(9, 0, 0), Vector3.one) };
        // x = 0.8 lies in boxes 0 and 1 and picks 1, whose centre is closer (0.2 against 0.8);
        // -0.8 lies only in box 0, and x = 5 lies in none, which gives -1.
        Assert.Equal(1, SoldanexBounds.CalcIdxNearestContainXy(boxes, new Vector3(0.8f, 0, 0)));
        Assert.Equal(0, SoldanexBounds.CalcIdxNearestContainXy(boxes, new Vector3(-0.8f, 0, 0)));
        Assert.Equal(-1, SoldanexBounds.CalcIdxNearestContainXy(boxes, new Vector3(5, 0, 0)));
    }

    [Fact]
    public void ExpandWith()
    {
        var bounds = Box;
        // Growing toward (3, 0, -2) moves max x to 3 and min z to -2, and the min/max setters keep
        // the opposite corner in place.
        SoldanexBounds.ExpandWith(ref bounds, new Vector3(3, 0, -2));
        Near(new Vector3(-1, -1, -2), bounds.min);
        Near(new Vector3(3, 1, 1), bounds.max);
        // A box centred at y = 5 with height 1 raises max y to 5.5 and leaves min unchanged.
        SoldanexBounds.ExpandWith(ref bounds, new Bounds(new Vector3(0, 5, 0), Vector3.one));
        Near(new Vector3(3, 5.5f, 1), bounds.max);
        Near(new Vector3(-1, -1, -2), bounds.min);
    }
}

public class EnumTests
{
    /// <summary>
    /// Values with gaps, the unused value 2 and a flags enum test naming beyond plainly numbered
    /// enums.
    /// </summary>
    enum eGap { A = 1, B = 5, C = 9 }

    [Flags]
    enum eFlag { X = 1, Y = 2 }

    [Fact]
    public void ParseLogsItsDefault()
    {
        Assert.Equal(eDirection.Left, SoldanexEnum.Parse("Left", eDirection.Back));
        var parsed = eDirection.Forward;
        // An unknown name logs and returns the given default.
        Assert.Contains("Cannot parse Nope as eDirection", Logged(() => parsed = SoldanexEnum.Parse("Nope", eDirection.Back)));
        Assert.Equal(eDirection.Back, parsed);

        Assert.Equal(eDirection6.Down, SoldanexEnum.TryParse("Down", eDirection6.Up));
        // The value form gives back the default on failure; the out form returns false and writes
        // the default.
        Assert.Equal(eDirection6.Up, SoldanexEnum.TryParse("Nope", eDirection6.Up));
        eDirection6 result;
        Assert.False(SoldanexEnum.TryParse(out result, "Nope", eDirection6.Left));
        Assert.Equal(eDirection6.Left, result);
        Assert.True(SoldanexEnum.TryParse(out result, "Back", eDirection6.Left));
        Assert.Equal(eDirection6.Back, result);
    }

    [Fact]
    public void ToStringOfContiguousGappedAndFlagsEnums()
    {
        Assert.Equal("Up", SoldanexEnum.ToString(eDirection6.Up));
        Assert.Equal("B", SoldanexEnum.ToString(eGap.B));
        Assert.Equal("C", SoldanexEnum.ToString(eGap.C));
        // Combined flags are joined by a comma with no space.
        Assert.Equal("X,Y", SoldanexEnum.ToString(eFlag.X | eFlag.Y));
        // A null nullable gives an empty string from ToString but null from ToStringOrNull.
        Assert.Equal("", SoldanexEnum.ToString((eGap?)null));
        Assert.Null(SoldanexEnum.ToStringOrNull((eGap?)null));
        Assert.Equal("A", SoldanexEnum.ToStringOrNull((eGap?)eGap.A));
        // Values outside the defined set throw InvalidOperationException, including 2 in the gap
        // of eGap, and a non-enum argument throws ArgumentException.
        Assert.Throws<InvalidOperationException>(() => SoldanexEnum.ToString((eDirection6)10));
        Assert.Throws<InvalidOperationException>(() => SoldanexEnum.ToString((eDirection6)(-1)));
        Assert.Throws<InvalidOperationException>(() => SoldanexEnum.ToString((eGap)2));
        Assert.Throws<ArgumentException>(() => SoldanexEnum.ToString(3));
    }

    [Fact]
    public void ToggleNextWrapsAtSize()
    {
        // Each value steps to the next one, and Right, the last before Size, wraps round to
        // Forward.
        Assert.Equal(eDirection.Back, SoldanexEnum.ToggleNext(eDirection.Left, eDirection.Size));
        Assert.Equal(eDirection.Forward, SoldanexEnum.ToggleNext(eDirection.Right, eDirection.Size));
        Assert.Equal(eDirection6.Right, SoldanexEnum.ToggleNext(eDirection6.Back, eDirection6.Size));
    }
}
