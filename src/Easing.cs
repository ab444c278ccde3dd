/*
 * Declares a delegate that receives a System.IO.Stream, and an enum naming four interpolation
 * kinds.
 */
using UnityEngine;

public delegate void FileWriteCallback(System.IO.Stream stream);


public enum eIpType
{
    Smooth,
    Linear,
    Parabola,
    Constant
}
