/*
 * Integer rectangle with inclusive Min and exclusive Max, so a cell lies inside when it is at
 * least Min and below Max on each axis, and InnerMax is the last covered cell. Builders make
 * rectangles from a center and size, one point, two points or a sequence of points, growing them
 * through ExpandWith. Queries test containment and overlap, list the covered cells, and find which
 * side of a rectangle a neighbouring cell touches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public struct Recti
{
    //max±1
    public Veci2 mMin;
    public Veci2 mMax;

    public override string ToString()
    {
        return string.Format("min:{0} max:{1}", mMin.ToString(), mMax.ToString());
    }

    public Recti(int min_x, int min_y, int max_x, int max_y)
    {
        mMin = new Veci2(min_x, min_y);
        mMax = new Veci2(max_x, max_y);
    }
    public Recti(Veci2 min_, Veci2 max_)
    {
        mMin = min_;
        mMax = max_;
    }
    public Veci2 Min
    {
        get { return mMin; }
        set { mMin = value; }
    }
    public Veci2 Max
    {
        get { return mMax; }
        set { mMax = value; }
    }
    /// <summary>
    /// Converts between the exclusive Max and the last covered cell; setting it stores value plus
    /// one back into mMax.
    /// </summary>
    public Veci2 InnerMax
    {
        get { return mMax - Veci2.one; }
        set { mMax = value + Veci2.one; }
    }
    public Veci2 InnerSize { get { return Size - Veci2.one; } }

    public Veci2 Center { get { return (mMax + mMin) / 2; } }
    public Veci2 Size { get { return (mMax - mMin); } }

    public void SetMinMax(Veci2 min_, Veci2 max_)
    {
        mMin = min_;
        mMax = max_;
    }

    /// <summary>
    /// Max is set as Min plus the full size rather than center plus half, so Max minus Min always
    /// equals size.
    /// </summary>
    public void SetCenterSize(Veci2 center, Veci2 size)
    {
        Veci2 halfSize = size / 2;
        mMin = center - halfSize;
        mMax = mMin + size;
    }
    public static Recti MakeByCenterSize(Veci2 center, Veci2 size)
    {
        var a = new Recti();
        a.SetCenterSize(center, size);
        return a;
    }

    public static Recti MakePoint(Veci2 a)
    {
        return new Recti(a, a + Veci2.one);
    }

    public static Recti MakeFrom2(Veci2 a, Veci2 b)
    {
        Recti recti = Recti.MakePoint(a);
        recti.ExpandWith(b);
        return recti;
    }
    /// <summary>
    /// A point already inside leaves the rectangle unchanged; otherwise Min and Max stretch so pos
    /// becomes a covered cell, its exclusive bound being pos plus one.
    /// </summary>
    public void ExpandWith(Veci2 pos)
    {
        if (Contains(pos)) return;
        Min = Veci2.Min(pos, Min);
        Max = Veci2.Max(pos + Veci2.one, Max);
    }

    /// <summary>
    /// Growing by the first and last covered cells of recti covers all of it.
    /// </summary>
    public void ExpandWith(Recti recti)
    {
        ExpandWith(recti.Min);
        ExpandWith(recti.InnerMax);
    }

    public static bool ContainsByMinSize(Veci2 pos, Veci2 min, Veci2 size)
    {
        Veci2 max = min + size;
        return pos.x >= min.x & pos.x < max.x & pos.y >= min.y & pos.y < max.y;
    }
    public bool Contains(int x, int y)
    {
        // Max is excluded: Recti(0,0,2,2) contains (1,1) but not (2,0).
        return x >= Min.x & x < Max.x & y >= Min.y & y < Max.y;
    }
    public bool Contains(Recti recti)
    {
        return Contains(recti.Min) & Contains(recti.InnerMax);
    }
    public bool Contains(Veci2 pos)
    {
        return pos.x >= Min.x & pos.x < Max.x & pos.y >= Min.y & pos.y < Max.y;
    }
    // borders aren't overlaps
    public static bool Intersect(Recti ra, Recti rb)
    {
        // Compares each rectangle's last covered cells against the other's Min, so the rectangles
        // overlap only when they share at least one cell; one whose Max equals the other's Min
        // does not count.
        return ra.InnerMax.x >= rb.Min.x &
               ra.Min.x <= rb.InnerMax.x &
               ra.InnerMax.y >= rb.Min.y &
               ra.Min.y <= rb.InnerMax.y;
    }


    public static bool IntersectX(Recti ra, Recti rb)
    {
        return ra.InnerMax.x >= rb.Min.x & ra.Min.x <= rb.InnerMax.x;
    }

    public static bool IntersectY(Recti ra, Recti rb)
    {
        return ra.InnerMax.y >= rb.Min.y & ra.Min.y <= rb.InnerMax.y;
    }

    /// <summary>
    /// Walks x in the outer loop and z in the inner loop, yielding each covered cell once.
    /// </summary>
    public IEnumerable<Veci2> ForEach()
    {
        for (int xx = mMin.x; xx < mMax.x; xx++)
            for (int zz = mMin.z; zz < mMax.z; zz++)
            {
                var pos = new Veci2(xx, zz);
                yield return pos;
            }
    }

    public static Recti MakeBounds<T>(T list) where T : IEnumerable<Veci2>
    {
        // An empty sequence returns this default rectangle; the first point seeds a one-cell
        // rectangle and later points grow it.
        Recti recti = new Recti();
        var isFirst = true;

        foreach (Veci2 pos in list)
        {
            if (isFirst)
            {
                recti.SetMinMax(pos, pos + Veci2.one);
                isFirst = false;
            }
            else
                recti.ExpandWith(pos);
        }

        return recti;
    }

    /// <summary>
    /// Tests one-cell-thick strips just outside the back, forward, left and right sides in that
    /// order and returns the first match; a pos touching none of them, including a diagonal corner,
    /// logs an error and falls back to Forward.
    /// </summary>
    public static eDirection CalcDirToAdjoinPos(Veci2 pos, Veci2 min, Veci2 size)
    {
        var max = min + size;
        if (Recti.ContainsByMinSize(pos,
            min - Veci2.forward,
            new Veci2(size.x, 1)))
            return eDirection.Back;
        if (Recti.ContainsByMinSize(pos,
            min + Veci2.forward * size.z,
            new Veci2(size.x, 1)) )
            return eDirection.Forward;
        if (Recti.ContainsByMinSize(pos,
            min - Veci2.right,
            new Veci2(1, size.z)))
            return eDirection.Left;
        if (Recti.ContainsByMinSize(pos,
            min + Veci2.right * size.x,
            new Veci2(1, size.z)) )
            return eDirection.Right;

        Debug.LogErrorFormat(
            string.Format("{0} doesnt adjoin to Rect({1},{2})", pos, min, max));
        return eDirection.Forward;
    }
}
