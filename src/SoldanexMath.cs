using UnityEngine;

public static class SoldanexMath
{
    // min <= val <= max, both ends included.
    public static bool IsInRange( float val, float min, float max )
    {
        return min <= val && val <= max;
    }

    public static bool IsNear( float a, float b, float epsilon = 0.0001f )
    {
        return Mathf.Abs( a - b ) < epsilon;
    }

    public static bool IsNearZero( float val )
    {
        return IsNear( val, 0.0f );
    }

    public static float Clamp( float val, float min, float max )
    {
        return Mathf.Clamp( val, min, max );
    }

    /// <summary>
    /// A remainder that is never negative: Mod(5, 4) = 1, Mod(-1, 4) = 3.
    /// </summary>
    public static int Mod( int a, int b )
    {
        int m = a % b;
        return m < 0 ? m + b : m;
    }

    /// <summary>
    /// The centre of the grid cell that holds pos: 1.3 with size 1 gives 1.5, -0.2 gives -0.5.
    /// </summary>
    public static float GetNearGridCenter( float pos, float gridSize )
    {
        return Mathf.Floor( pos / gridSize ) * gridSize + gridSize * 0.5f;
    }

    /// <summary>
    /// The rate handed to a lerp. Constant gives ipParam whatever the rate.
    /// </summary>
    public static float GetIpRate( float rate, eIpType ipType, float ipParam )
    {
        switch( ipType )
        {
        case eIpType.Smooth:
            // ease in and out
            return rate * rate * ( 3.0f - 2.0f * rate );
        case eIpType.Parabola:
            return rate * rate;
        case eIpType.Constant:
            return ipParam;
        default:
            return rate;
        }
    }
}
