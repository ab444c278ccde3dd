using UnityEngine;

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
