/*
 * Answers planar containment and edge-proximity questions about Unity Bounds boxes, maps points to
 * grid cells, picks the nearest containing box, and grows or builds boxes from points. Every
 * planar test ignores the third axis, so for the XY variants a point far in front of or behind the
 * box still counts. The edge tests widen the span along the edge by epsilon and ask
 * SoldanexMath.IsNear whether the other coordinate sits at the min or max face. The debug helpers
 * draw the XY rectangle at the box's min z.
 */
using UnityEngine;

public static class SoldanexBounds
{
    public static bool ContainsXy(Bounds bounds, Vector3 point)
    {
        return SoldanexMath.IsInRange(point.x, bounds.min.x, bounds.max.x) && SoldanexMath.IsInRange(point.y, bounds.min.y, bounds.max.y);
    }
    public static bool ContainsYz(Bounds bounds, Vector3 point)
    {
        return SoldanexMath.IsInRange(point.y, bounds.min.y, bounds.max.y) && SoldanexMath.IsInRange(point.z, bounds.min.z, bounds.max.z);
    }
    public static bool ContainsXz(Bounds bounds, Vector3 point)
    {
        return SoldanexMath.IsInRange(point.x, bounds.min.x, bounds.max.x) && SoldanexMath.IsInRange(point.z, bounds.min.z, bounds.max.z);
    }
    public static bool ContainsX(Bounds bounds, float val)
    {
        return SoldanexMath.IsInRange(val, bounds.min.x, bounds.max.x);
    }
    public static bool ContainsY(Bounds bounds, float val)
    {
        return SoldanexMath.IsInRange(val, bounds.min.y, bounds.max.y);
    }
    public static bool ContainsZ(Bounds bounds, float val)
    {
        return SoldanexMath.IsInRange(val, bounds.min.z, bounds.max.z);
    }

    /// <summary>
    /// The x span is widened by epsilon on both sides so corner points still count, e.g. a box
    /// spanning x 0..1 with the default epsilon accepts x from -0.0001 to 1.0001, while y must be
    /// near the bottom or top face.
    /// </summary>
    public static bool IsOnTopBottomXy(Bounds bounds, Vector3 point, float epsilon = 1e-4f)
    {
        return SoldanexMath.IsInRange(point.x, bounds.min.x - epsilon, bounds.max.x + epsilon) && (SoldanexMath.IsNear(point.y, bounds.min.y, epsilon) || SoldanexMath.IsNear(point.y, bounds.max.y, epsilon));
    }
    public static bool IsOnLeftRightXy(Bounds bounds, Vector3 point, float epsilon = 1e-4f)
    {
        return SoldanexMath.IsInRange(point.y, bounds.min.y - epsilon, bounds.max.y + epsilon) && (SoldanexMath.IsNear(point.x, bounds.min.x, epsilon) || SoldanexMath.IsNear(point.x, bounds.max.x, epsilon));
    }
    public static bool IsOnEdgeXy(Bounds bounds, Vector3 point, float epsilon = 1e-4f)
    {
        // Either pair of opposite sides qualifies, so a corner passes both tests and still returns
        // true once.
        return IsOnTopBottomXy(bounds, point, epsilon) || IsOnLeftRightXy(bounds, point, epsilon);
    }
    /// <summary>
    /// The same two-sided test as IsOnEdgeXy, written inline for the YZ plane: the first clause
    /// checks the z faces with a widened y span, the second checks the y faces with a widened z
    /// span.
    /// </summary>
    public static bool IsOnEdgeYz(Bounds bounds, Vector3 point, float epsilon = 1e-4f)
    {
        return (SoldanexMath.IsInRange(point.y, bounds.min.y - epsilon, bounds.max.y + epsilon) && (SoldanexMath.IsNear(point.z, bounds.min.z, epsilon) || SoldanexMath.IsNear(point.z, bounds.max.z, epsilon))) 
            || (SoldanexMath.IsInRange(point.z, bounds.min.z - epsilon, bounds.max.z + epsilon) && (SoldanexMath.IsNear(point.y, bounds.min.y, epsilon) || SoldanexMath.IsNear(point.y, bounds.max.y, epsilon)));
    }
    /// <summary>
    /// The XZ counterpart: near a z face with x in its widened span, or near an x face with z in
    /// its widened span.
    /// </summary>
    public static bool IsOnEdgeXz(Bounds bounds, Vector3 point, float epsilon = 1e-4f)
    {
        return (SoldanexMath.IsInRange(point.x, bounds.min.x - epsilon, bounds.max.x + epsilon) && (SoldanexMath.IsNear(point.z, bounds.min.z, epsilon) || SoldanexMath.IsNear(point.z, bounds.max.z, epsilon)))
            || (SoldanexMath.IsInRange(point.z, bounds.min.z - epsilon, bounds.max.z + epsilon) && (SoldanexMath.IsNear(point.x, bounds.min.x, epsilon) || SoldanexMath.IsNear(point.x, bounds.max.x, epsilon)));
    }

    /// <summary>
    /// The cell is the offset from bounds.min divided by grid_width and truncated by the int cast,
    /// e.g. min (0,0), point (2.5,1.2) and width 1 give (2,1); truncation goes toward zero, so an
    /// offset of -0.5 also lands in cell 0 rather than -1.
    /// </summary>
    public static Veci2 CalcGridXy(Bounds bounds, Vector3 point, float grid_width)
    {
        return new Veci2((int)((point.x - bounds.min.x) / grid_width), (int)((point.y - bounds.min.y) / grid_width));
    }

    /// <summary>
    /// Among boxes whose XY span contains the point, returns the index of the one whose center is
    /// closest by squared 3D distance, z included; returns -1 for an empty array or when none
    /// contains the point, and ties keep the earlier index because the comparison is strict.
    /// </summary>
    public static int CalcIdxNearestContainXy(Bounds[] boundses, Vector3 point)
    {
        int idx = -1;
        float sqr_len_min = float.MaxValue;
        for (int i = 0; i < boundses.Length; i++)
        {
            if (ContainsXy(boundses[i], point))
            {
                var delta = (boundses[i].center - point).sqrMagnitude;
                if (delta < sqr_len_min)
                {
                    sqr_len_min = delta;
                    idx = i;
                }
            }
        }
        return idx;
    }

    /// <summary>
    /// Checking only the corners b.min and b.max is enough because both boxes are axis-aligned.
    /// </summary>
    public static bool ContainsXy(Bounds a, Bounds b)
    {
        return ContainsXy(a, b.min) && ContainsXy(a, b.max);
    }
    /// <summary>
    /// The center is the midpoint and the size the absolute per-axis difference, so argument order
    /// doesn't matter: (0,0,0) and (2,-4,0) give center (1,-2,0) and size (2,4,0).
    /// </summary>
    public static Bounds CreateFrom2Poses(Vector3 a, Vector3 b)
    {
        Vector3 delta = b - a;
        return new Bounds((a + b) * 0.5f, new Vector3(Mathf.Abs(delta.x), Mathf.Abs(delta.y), Mathf.Abs(delta.z)));
    }

    /// <summary>
    /// Setting min and then max through the Bounds properties grows the box to take in src while
    /// keeping its previous extent, so a box started from Empty() always keeps the origin inside.
    /// </summary>
    public static void ExpandWith(ref Bounds dst, Vector3 src)
    {
        dst.min = Vector3.Min(dst.min, src);
        dst.max = Vector3.Max(dst.max, src);
    }
    public static void ExpandWith(ref Bounds dst, Bounds src)
    {
        dst.min = Vector3.Min(dst.min, src.min);
        dst.max = Vector3.Max(dst.max, src.max);
    }

    #region Debug
    public static void DrawDebugXy(Bounds bounds)
    {
        DrawDebugXy(bounds, Color.white);
    }
    /// <summary>
    /// Four lines trace the rectangle's corners at the box's min z through Debug.DrawLine, which by
    /// default lasts one frame.
    /// </summary>
    public static void DrawDebugXy(Bounds bounds, Color color)
    {
        float z = bounds.min.z;
        var min = bounds.min;
        var maxX = new Vector3(bounds.max.x, bounds.min.y, z);
        var maxY = new Vector3(bounds.min.x, bounds.max.y, z);
        var max = new Vector3(bounds.max.x, bounds.max.y, z);
        Debug.DrawLine(maxY, max, color);
        Debug.DrawLine(max, maxX, color);
        Debug.DrawLine(maxX, min, color);
        Debug.DrawLine(min, maxY, color);
    }

    /// <summary>
    /// A zero-size box at the origin; the ExpandWith overloads grow it from there.
    /// </summary>
    public static Bounds Empty()
    {
        return new Bounds(Vector3.zero, Vector3.zero);
    }

    #endregion
}
