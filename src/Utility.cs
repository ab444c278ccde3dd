using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Forward and Up share 0, Back and Down share 2, so casting an int gives only one name; Size
/// counts the four basic directions.
/// </summary>
public enum eDirection
{
    Forward = 0,
    Up      = 0,
    Left    = 1,
    Back    = 2,
    Down    = 2,
    Right   = 3,
    Size    = 4,
    
    /// <summary>
    /// Diagonals continue after the four basic values, so Size8 counts all eight.
    /// </summary>
    A45     = 4,
    A135    = 5,
    A225    = 6,
    A315    = 7,
    Size8   = 8,
}

public enum eDirection6
{
    Right   = 0,
    Left    = 1,
    Up      = 2,
    Down    = 3,
    Forward = 4,
    Back    = 5,
    Size    = 6,
}

public static class DirUtil
{
    // Forward, Left, Back, Right
    public static IEnumerable<eDirection> Each()
    {
        for (int i = (int)eDirection.Forward; i < (int)eDirection.Size; i++)
        {
            yield return (eDirection)i;
        }
    }

    // The diagonals are not directions.
    public static bool IsDirection(eDirection dir)
    {
        return eDirection.Forward <= dir && dir < eDirection.Size;
    }

    /// <summary>
    /// Moves diff steps through the four basic directions, wrapping: Forward with -1 gives Right.
    /// </summary>
    public static eDirection GetDiffedDir(eDirection dir, int diff)
    {
        return (eDirection)SoldanexMath.Mod((int)dir + diff, (int)eDirection.Size);
    }
}

public static class Dir6Util
{
    // Right, Left, Up, Down, Forward, Back
    public static IEnumerable<eDirection6> Each()
    {
        for (int i = (int)eDirection6.Right; i < (int)eDirection6.Size; i++)
        {
            yield return (eDirection6)i;
        }
    }
}
