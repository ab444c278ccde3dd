/*
 * Static helpers on Unity vectors, plus a small random-number wrapper. They cover axis-index
 * mapping, walking a polyline by distance or by normalized time, a smooth spline through path
 * points, direction classification, a parabolic launch velocity, segment projection, nearest-point
 * search and grid snapping. The straight-path helpers chain together: CalcPathLerpPosByTime scales
 * time by GetPathLength, CalcPathLerpPosByDist asks CalcPathIdx for the segment and the distance
 * into it, then lerps. The smooth-path helpers first pad the points with PathControlPointGenerator
 * and then evaluate the result with Interp. MyRandom keeps its own UnityEngine.Random.State and
 * installs it into the global generator only for the length of each call.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class SoldanexVec
{
    /// <summary>
    /// Maps 0..5 to +X, -X, +Y, -Y, +Z, -Z; any other index falls back to +Z, the same vector as
    /// index 4.
    /// </summary>
    public static Vector3 GetAxisDir( int idx )
    {
        switch( idx )
        {
        case 0:
            return Vector3.right;
        case 1:
            return -Vector3.right;
        case 2:
            return Vector3.up;
        case 3:
            return -Vector3.up;
        case 4:
            return Vector3.forward;
        case 5:
            return -Vector3.forward;
        default:
            return Vector3.forward;
        }
    }

    /// <summary>
    /// Inverse of GetAxisDir, checked per component within 0.0001, so only near-exact unit axis
    /// vectors match. Anything else returns 0, which cannot be told apart from a real +X.
    /// </summary>
    public static int CalcAxisDirIndex( Vector3 vec )
    {
        if( IsNear(vec, Vector3.right) ) return 0;
        if( IsNear(vec, -Vector3.right) ) return 1;
        if( IsNear(vec, Vector3.up) ) return 2;
        if( IsNear(vec, -Vector3.up) ) return 3;
        if( IsNear(vec, Vector3.forward) ) return 4;
        if( IsNear(vec, -Vector3.forward) ) return 5;
        return 0;
    }
    
	/// <summary>
	/// Removes the part of src that lies along normal, leaving the component in the plane
	/// perpendicular to it; normal need not be unit length because Vector3.Project divides by its
	/// squared magnitude.
	/// </summary>
	public static Vector3 GetVFoot( Vector3 src, Vector3 normal )
	{
		Vector3 vHead = Vector3.Project( src, normal );

		return src - vHead;
	}

    /// <summary>
    /// Vector2.Angle is unsigned (0..180), so the sign comes from which side of the x axis vec lies
    /// on; (0,-1) gives -90. (-1,0) has a zero dot with up, keeps its sign and gives +180.
    /// </summary>
    public static float SignedAngle( Vector2 vec )
    {
        float ang = Vector2.Angle( Vector2.right, vec );
        if( Vector2.Dot( Vector2.up, vec ) < 0.0f )
        {
            ang = -ang;
        }

        return ang;
    }

    /// <summary>
    /// Treats world z as the second 2D axis, so a vector toward +Z gives +90.
    /// </summary>
    public static float SignedAngleXz( Vector3 vec )
    {
        return SignedAngle( new Vector2(vec.x, vec.z) );
    }
    
    /// <summary>
    /// Returns the index of the segment that contains dist, with the distance remaining inside that
    /// segment in in_seg_dist. Example: points (0,0,0),(2,0,0),(5,0,0) with dist 3 pass segment 0
    /// (length 2, 1 left) and stop in segment 1 with in_seg_dist 1.
    /// </summary>
    public static int CalcPathIdx( out float in_seg_dist, Vector3[] path, float dist )
    {
        if( dist <= 0 )
        {
            // まだ、移動してない。
            in_seg_dist = 0.0f;
            return 0;
        }

        // dist stays positive while walking, so a zero-length segment always gives fIn > 0 and is
        // skipped; the caller's division by segment length therefore never sees zero.
        for( int i = 0 ; i < path.Length - 1 ; i++ )
        {
			Vector3 next_pos = path[ i + 1 ];
            float len = Vector3.Distance( next_pos, path[i] );
            float fIn = dist - len;

            // A dist landing exactly on a joint stays in the earlier segment, with in_seg_dist
            // equal to that segment's full length.
            if( fIn <= 0.0f )
            {
                in_seg_dist = dist;
                return i;
            }
            else
            {
                // 次のセグメントへ移る。
                dist = fIn;
            }
        }

        // When dist overshoots the total length, the result clamps to the very end of the last
        // segment.
        Debug.LogWarning( "dist is longer than path total length." );
        in_seg_dist = Vector3.Distance( path[ path.Length - 1 ], path[ path.Length - 2 ] );
        return path.Length - 2;
    }

    /// <summary>
    /// dist is absolute path length from path[0]; both ends are clamped before the segment search,
    /// so CalcPathIdx's overshoot warning is not reached from here.
    /// </summary>
    public static Vector3 CalcPathLerpPosByDist( Vector3[] path, float dist )
    {
        if( dist <= 0 )
        {
            // まだ、移動してない。
            return path[ 0 ];
        }

        float len = GetPathLength(path);
        if( dist >= len )
        {
            // end.
            return path[ path.Length - 1 ];
        }
        
        float fSegDist;
        int idx = CalcPathIdx( out fSegDist, path, dist );

        // segment内の割合
        float fRate = fSegDist / Vector3.Distance( path[ idx ], path[ idx + 1 ] );
        
        // Continuing the CalcPathIdx example: rate 1/3 on (2,0,0)→(5,0,0) gives (3,0,0).
        return Vector3.Lerp( path[ idx ], path[ idx + 1 ], fRate );
    }

    /// <summary>
    /// time is a 0..1 fraction of total length, not of point count, so long segments take
    /// proportionally more of the range.
    /// </summary>
    public static Vector3 CalcPathLerpPosByTime( Vector3[] path, float time )
    {
        if (time <= 0)
        {
            // まだ、移動してない。
            return path[0];
        }

        if (time >= 1)
        {
            // end.
            return path[path.Length - 1];
        }
        
        // Converts the fraction to a distance; time 0.5 on a path of total length 5 asks for
        // distance 2.5.
        float length = GetPathLength(path) * time;
        return CalcPathLerpPosByDist(path, length);
    }

    public static float GetPathLength( Vector3[] path )
    {
        float len = 0.0f;
        for (int i = 0; i < path.Length - 1; i++)
        {
            len += Vector3.Distance( path[i], path[i + 1] );
        }

        return len;
    }

    /// <summary>
    /// Rebuilds the control points on every call, so sampling many positions this way repeats that
    /// work each time.
    /// </summary>
    public static Vector3 CalcSmoothPos( Vector3[] path, float time )
    {
        Vector3[] controlPointsList = PathControlPointGenerator( path );

        return Interp(controlPointsList, time);
    }

    /// <summary>
    /// Samples ten steps per input point; 3 points give DrawCount 30 and 31 positions, from t = 0
    /// up to exactly t = 1.
    /// </summary>
    public static Vector3[] CalcSmoothPath( Vector3[] path )
    {
        Vector3[] controlPointsList = PathControlPointGenerator( path );

        int DrawCount = path.Length * 10;

        var pathPoints = new Vector3[DrawCount+1];

        pathPoints[0] = Interp(controlPointsList, 0f);

        for (int i = 1; i <= DrawCount; i++)
        {
            float t = (float)i / DrawCount;
            Vector3 position = Interp(controlPointsList, t);
            pathPoints[i] = position;
        }

        return pathPoints;
    }

    public static string ToString( Vector3 vec )
    {
        return "(" + vec.x + ", " + vec.y + ", " + vec.z + ")";
    }

    // 制御点から座標 
    public static Vector3 Interp(Vector3[] pts, float t)
    {
        // The padded array has two extra points and each curve piece uses four, so n path points
        // give n-1 pieces; pts needs at least 4 entries.
        int NoOfSegments = pts.Length - 3;
        // The clamp keeps t = 1 in the last piece at local parameter 1 instead of stepping past
        // the array. With 6 control points (3 pieces), t = 0.5 gives piece 1 at local 0.5.
        int LeftOfSplit = Mathf.Min( Mathf.FloorToInt( t * NoOfSegments ), NoOfSegments - 1);
        float TForCurve = (t * NoOfSegments) - LeftOfSplit;

        Vector3 P0 = pts[LeftOfSplit];
        Vector3 P1 = pts[LeftOfSplit + 1];
        Vector3 P2 = pts[LeftOfSplit + 2];
        Vector3 P3 = pts[LeftOfSplit + 3];

        // Uniform Catmull-Rom form: local 0 yields exactly P1 and local 1 yields exactly P2, so
        // the curve passes through every original path point.
        return .5f *(
                    (-P0 + 3*P1 - 3 * P2 + P3) * (TForCurve * TForCurve * TForCurve)
                    + (2*P0 - 5 * P1 + 4 * P2 - P3) * (TForCurve * TForCurve)
                    + (-P0 + P2) * TForCurve
                    + 2*P1
                );
    }

    // 始点と終点をたして4点作る。
    private static Vector3[] PathControlPointGenerator(Vector3[] path)
    {

        Vector3[] suppliedPath = path;
        Vector3[] vector3s;

        int offset = 2;
        // The path is shifted up by one index to leave room for a ghost point at each end; the
        // path needs at least 2 points.
        vector3s = new Vector3[suppliedPath.Length+offset];
        Array.Copy(suppliedPath, 0, vector3s, 1, suppliedPath.Length);

        // Each ghost mirrors the neighbouring path point across the endpoint (2·first − second),
        // so the end pieces leave the endpoints heading along the first and last segments.
        vector3s[0] = vector3s[1] + (vector3s[1] - vector3s[2]);
        vector3s[vector3s.Length-1] = vector3s[vector3s.Length-2] + (vector3s[vector3s.Length-2] - vector3s[vector3s.Length-3]);
        
        // An exact match of first and last path point is treated as a closed loop.
        if (vector3s[1] == vector3s[vector3s.Length-2])
        {
            Vector3[] tmpLoopSpline = new Vector3[vector3s.Length];
            Array.Copy(vector3s, tmpLoopSpline, vector3s.Length);
            // For a loop the ghosts wrap around: the front one takes the second-to-last path point
            // and the back one the second path point, so the curve joins without a kink.
            tmpLoopSpline[0] = tmpLoopSpline[tmpLoopSpline.Length-3];
            tmpLoopSpline[tmpLoopSpline.Length-1] = tmpLoopSpline[2];
            vector3s = new Vector3[tmpLoopSpline.Length];
            Array.Copy(tmpLoopSpline, vector3s, tmpLoopSpline.Length);
        }	

        return(vector3s);
    }

    /// <summary>
    /// Uses the full 3D angle to +X, so a y component also pushes vectors toward Forward/Back.
    /// Exactly 45° or 135° is not Left/Right: (1,0,1) gives Forward, and a zero z dot gives Back.
    /// </summary>
    public static eDirection GetDirectionXZ( Vector3 dir )
    {
        float leftRight = Vector3.Angle( dir, Vector3.right );
        if( leftRight > 135.0f ) return eDirection.Left;
        if( leftRight < 45.0f ) return eDirection.Right;

        if( Vector3.Dot( dir, Vector3.forward ) > 0 ) return eDirection.Forward;

        return eDirection.Back;
    }

    /// <summary>
    /// Same split as the XZ version, but +Y is reported as Forward and -Y as Back.
    /// </summary>
    public static eDirection GetDirectionXY( Vector3 dir )
    {
        float leftRight = Vector3.Angle( dir, Vector3.right );
        if( leftRight > 135.0f ) return eDirection.Left;
        if( leftRight < 45.0f ) return eDirection.Right;

        if( Vector3.Dot( dir, Vector3.up ) > 0 ) return eDirection.Forward;

        return eDirection.Back;
    }

    // 外部にでちゃダメだなあ。
    public static Vector3 GetDirectionXZ( int dir )
    {
        // Each step rotates +Z by −90° about Y: 0 gives +Z, 1 gives −X, 2 gives −Z, 3 gives +X, up
        // to float rounding.
        return Quaternion.Euler( 0.0f, dir * (-90.0f), 0.0f ) * Vector3.forward;
    }

    // 放物線で特定の点を通過するように飛び出すベクトルの計算
    public static Vector3 GetParabollicShootV0( Vector3 forward, Vector3 up, float targetY, float targetZ, float yTopBufferHeight, float gravity )
    {
        // gravity is a positive magnitude and targetZ is the distance along forward. The arc peaks
        // yTopBufferHeight above targetY and reaches the target on its way down.
        float g = gravity;
        float finalShootHeight = targetY + yTopBufferHeight;
        float finalTargetHeight = targetY;
        float finalTargetDist = targetZ;

        // 最終的な上方投射の大きさ
        float finalUpMagnitude = Mathf.Sqrt( 2.0f * g * finalShootHeight );

        // 最終的な前方投射の大きさ
        float finalForwardMagnitude;

        // y方向の距離がない場合さ。
        if( targetY != 0.0f)
        {
            // Solving vu·t − g·t²/2 = targetY for the later, descending root and setting forward
            // speed to targetZ/t gives this rationalized form. At targetY 0 it becomes 0/0, which
            // is why the other branch exists.
            finalForwardMagnitude = ( finalUpMagnitude * finalTargetDist -
                finalTargetDist * Mathf.Sqrt( finalUpMagnitude * finalUpMagnitude - 2.0f * g * finalTargetHeight ) ) / ( 2.0f * finalTargetHeight );
        }
        else
        {
            // With equal start and end height, the flight lasts 2·vu/g. Example: g 10, buffer 5
            // gives vu 10; targetZ 20 gives a forward speed of 10 over a 2 s flight.
            finalForwardMagnitude = ( g * finalTargetDist ) / ( 2.0f * finalUpMagnitude );
        }

        return forward * finalForwardMagnitude + up * finalUpMagnitude;
    }

    /// <summary>
    /// Tolerance is per component, so this is a box test rather than a distance test.
    /// </summary>
    public static bool IsNearZero( ref Vector3 val, float epsilon = 0.0001f )
    {
        return IsNear( val, Vector3.zero, epsilon );
    }

    public static bool IsNearZero( Vector3 val, float epsilon = 0.0001f )
    {
        return IsNearZero( ref val, epsilon );
    }

    public static bool IsNearOne( Vector3 val, float epsilon = 0.0001f )
    {
        return IsNear( val, Vector3.one, epsilon );
    }

    /// <summary>
    /// All three components must each be within epsilon; the by-value overloads forward here.
    /// </summary>
    public static bool IsNear( ref Vector3 lhs, ref Vector3 rhs, float epsilon = 0.0001f )
    {
        return SoldanexMath.IsNear( lhs.x, rhs.x, epsilon ) && 
               SoldanexMath.IsNear( lhs.y, rhs.y, epsilon ) && 
               SoldanexMath.IsNear( lhs.z, rhs.z, epsilon );
    }

    public static bool IsNear( Vector3 lhs, Vector3 rhs, float epsilon = 0.0001f )
    {
        return IsNear( ref lhs, ref rhs, epsilon );
    }

    public static Vector3 CalcGridCenterXy( Veci2 grid, float grid_size, Vector3 grid_center )
    {
        return grid.vector3Xy * grid_size + grid_center;
    }

    public static Vector3 CalcGridCenterXz( Veci2 grid, float grid_size, Vector3 grid_center )
    {
        return grid.vector3Xz * grid_size + grid_center;
    }

    public static Vector3 GetNearGridCenter( Vector3 pos, Vector3 gridSize )
    {
        return new Vector3( 
            SoldanexMath.GetNearGridCenter( pos.x, gridSize.x ), 
            SoldanexMath.GetNearGridCenter( pos.y, gridSize.y ), 
            SoldanexMath.GetNearGridCenter( pos.z, gridSize.z ) );
    }

    /// <summary>
    /// Snaps only x and y; z passes through unchanged.
    /// </summary>
    public static Vector3 GetNearGridCenter( Vector3 pos, Vector2 gridSize )
    {
        return new Vector3( 
            SoldanexMath.GetNearGridCenter( pos.x, gridSize.x ), 
            SoldanexMath.GetNearGridCenter( pos.y, gridSize.y ),
            pos.z );
    }

    public static Vector3 GetNearGridCenter( Vector3 pos, float gridSize )
    {
        return new Vector3( 
            SoldanexMath.GetNearGridCenter( pos.x, gridSize ), 
            SoldanexMath.GetNearGridCenter( pos.y, gridSize ), 
            SoldanexMath.GetNearGridCenter( pos.z, gridSize ) );
    }

    // 線分ABにおいて、最も近い位置を絶対値で求める。
    public static Vector3 ProjectPosToSegment( Vector3 pos, Vector3 from, Vector3 to )
    {
        // Z runs from the segment start to pos and B from the segment end to pos; the signs of
        // their dots with A tell whether pos lies before, past or beside the segment.
        var A = to - from;
        var Z = pos - from;
        var B = pos - to;

        // If from equals to, A is zero, neither dot test fires, and Vector3.Project of a zero axis
        // returns zero, so the result is from.
        if( Vector3.Dot( Z, A ) < 0.0f )
        {
            return from;
        }

        if( Vector3.Dot( B, A ) > 0.0f )
        {
            return to;
        }

        // Z を A に射影したベクトルを求める;
        return Vector3.Project( Z, A ) + from;
    }

    // 線分ABにおいて、pに最も近い値と二乗きょりを計算する。
    public static Vector3 ProjectPointToSegment( Vector3 pos, Vector3 from, Vector3 to, out float sqrMag )
    {
        // Same clamping as ProjectPosToSegment, but it also reports the squared distance from pos
        // to the returned point.
        var A = to - from;
        var Z = pos - from;
        var B = pos - to;

        // fromより前にある
        if( Vector3.Dot( Z, A ) < 0.0f )
        {
            sqrMag = Z.sqrMagnitude;
            return from;
        }

        // toより後ろにある
        if( Vector3.Dot( B, A ) > 0.0f )
        {
            sqrMag = B.sqrMagnitude;
            return to;
        }

        // Z を A に射影したベクトルを求める;
        // そしてから始点をたす。
        var retval = Vector3.Project( Z, A ) + from;
        // Example: segment (0,0,0)→(4,0,0) with pos (1,2,0) gives (1,0,0) and sqrMag 4.
        sqrMag = (pos - retval).sqrMagnitude;
        return retval;
    }

    /// <summary>
    /// Keeps only the component with the largest magnitude, sign kept; ties prefer x and then y, so
    /// (2,-3,3) gives (0,-3,0).
    /// </summary>
    public static Vector3 FitToAxisXyz( Vector3 vec )
    {
        float x = Mathf.Abs( vec.x );
        float y = Mathf.Abs( vec.y );
        float z = Mathf.Abs( vec.z );

        if( x >= y && x >= z )
        {
            // xにフィットするよ
            return new Vector3( vec.x, 0, 0 );
        }
        else if( y >= z )
        {
            // yにフィットするよ
            return new Vector3( 0, vec.y, 0 );
        }
        else
        {
            // zにフィットするよ
            return new Vector3( 0, 0, vec.z );

        }
    }

    public static Vector3 Abs( Vector3 vec )
    {
        return new Vector3( 
            Mathf.Abs( vec.x ),
            Mathf.Abs( vec.y ),
            Math.Abs( vec.z )
            );
    }

    public static bool IsInDist( Vector3 left, Vector3 right, float dist )
    {
        var v = left - right;

        // Strict comparison, so a point exactly dist away is not inside.
        return v.sqrMagnitude < (dist * dist);
    }

    // 距離が近いものから順番に返す。
    public static List<int> CalcNearestIdxList( List<Vector3> lefts, Vector3 right )
    {
        // Sorts indices rather than the points, so lefts itself is left in its original order.
        var indexes = new List<int>( lefts.Count );

        for( int i = 0 ; i < lefts.Count ; ++i )
        {
            indexes.Add( i );
        }

        indexes.Sort
        (
            (int a, int b) => 
            {
                // Compares squared distances, which orders the same as distances without a square
                // root.
                if( (lefts[a] - right).sqrMagnitude < (lefts[b] - right).sqrMagnitude )
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            }
        );

        return indexes;
    }

    // lefts に含まれる、rightへの最も近い点を返します。
    public static int CalcNearestIdx( out float sqrMag, List<Vector3> lefts, Vector3 right )
    {
        // Strict < keeps the first of equally near points. An empty list returns index 0 with
        // sqrMag float.MaxValue, so callers must check the count.
        float minimum = float.MaxValue;
        int idx = 0;
        for( int i = 0 ; i < lefts.Count ; ++i )
        {
            float test = (lefts[i] - right).sqrMagnitude;
            if( test < minimum )
            {
                idx = i;
                minimum = test;
            }
        }

        sqrMag = minimum;

        return idx;
    }

    // lefts に含まれる、rightへの最も近い点を返します。
    public static int CalcNearestIdx( out float sqrMag, Vector3[] lefts, Vector3 right )
    {
        float minimum = float.MaxValue;
        int idx = 0;
        for( int i = 0 ; i < lefts.Length ; ++i )
        {
            float test = (lefts[i] - right).sqrMagnitude;
            if( test < minimum )
            {
                idx = i;
                minimum = test;
            }
        }

        sqrMag = minimum;

        return idx;
    }

    /// <summary>
    /// The rate is reshaped by SoldanexMath.GetIpRate before the linear blend; Vector3.Lerp clamps
    /// the reshaped rate to 0..1.
    /// </summary>
    public static Vector3 CalcIpLerp( Vector3 from, Vector3 to, float rate, eIpType ipType, float ipParam = 0.0f )
    {
        float ip_rate = SoldanexMath.GetIpRate( rate, ipType, ipParam );

        return Vector3.Lerp( from, to, ip_rate );
    }

    public static Vector3 Clamp( Vector3 val, Vector3 min, Vector3 max )
    {
        return new Vector3( 
            SoldanexMath.Clamp( val.x, min.x, max.x ),
            SoldanexMath.Clamp( val.y, min.y, max.y ),
            SoldanexMath.Clamp( val.z, min.z, max.z ) );
    }

    public static Vector2 Clamp( Vector2 val, Vector2 min, Vector2 max )
    {
        return new Vector2( 
            SoldanexMath.Clamp( val.x, min.x, max.x ),
            SoldanexMath.Clamp( val.y, min.y, max.y ) );
    }

    // clockwise
    public static float CalcAxisAngleDegree( Vector3 from, Vector3 to, Vector3 nrm )
    {
        // The sign comes from the side of nrm that the cross product lies on. from +X, to +Z, nrm
        // +Y gives cross (0,-1,0) and therefore -90; a zero dot also takes the negative branch.
        var axisCheck = Vector3.Dot( Vector3.Cross( from, to ), nrm );
        var angle =  Vector3.Angle( from, to );
        return axisCheck > 0 ? angle : -angle;
    }

    public static bool IsNormalized( Vector3 dir )
    {
        // Compares squared length with 1, which avoids a square root; near 1 this tolerance is
        // about twice the tolerance on the length.
        return SoldanexMath.IsNear( dir.sqrMagnitude, 1.0f );
    }

    public static float CalcVolume( Vector3 size )
    {
        return size.x * size.y * size.z;
    }

    public static float CalcAreaXz( Vector3 size )
    {
        return size.x * size.z;
    }

    public static void GetDirLocalFrontRight( out Vector3 front, out Vector3 right, eDirection dir )
    {
        // The right vector comes from the direction one step away (−1) via DirUtil, so it depends
        // on that enum's ordering.
        eDirection right_dir = DirUtil.GetDiffedDir( dir, -1 );

        front = GetDirVecXz( dir );
        right = GetDirVecXz( right_dir );
    }

    // dirをVecに変換する。
    public static Vector3 GetDirVecXz( eDirection dir )
    {
        return Veci2.GetDirVec( dir ).vector3Xz;
    }

    public static Vector3 VecWithX( Vector3 vec, float x )
    {
        return new Vector3( x, vec.y, vec.z );
    }

    public static Vector3 VecWithY( Vector3 vec, float y )
    {
        return new Vector3( vec.x, y, vec.z );
    }

    public static Vector3 VecWithZ( Vector3 vec, float z )
    {
        return new Vector3( vec.x, vec.y, z );
    }

    public static void GetUnitXyz( out Vector3 right, out Vector3 up, out Vector3 forward, Quaternion rot )
    {
        right = rot * Vector3.right;
        up = rot * Vector3.up;
        forward = rot * Vector3.forward;
    }

    public static void GetUnitXy( out Vector3 right, out Vector3 up, Quaternion rot )
    {
        right = rot * Vector3.right;
        up = rot * Vector3.up;
    }

    public static void GetUnitYz( out Vector3 up, out Vector3 forward, Quaternion rot )
    {
        forward = rot * Vector3.forward;
        up = rot * Vector3.up;
    }

    public static void GetUnitZ( out Vector3 forward, Quaternion rot )
    {
        forward = rot * Vector3.forward;
    }

    public static Vector3 CalcIntersectPlaneLine( Vector3 plane_pos, Vector3 plane_nrm, Vector3 line_pos, Vector3 line_dir )
    {
        var v = line_pos - plane_pos;
        var d = Vector3.Dot( plane_nrm, line_dir );
        // Line parameter t along line_dir; line_dir must not be parallel to the plane, because d
        // is the divisor. Example: plane y = 0 with normal up, line from (0,5,0) along (0,-1,0)
        // gives t 5 and the point (0,0,0).
        var t = -( Vector3.Dot( plane_nrm, v ) / d );
        var intersect = line_pos + line_dir * t;

        return intersect;
    }

    public static bool IsInBoxXy( Vector3 pos, Vector3 center, Vector3 box_halfsize )
    {
        var p = pos - center;
        // Open box in x and y only; z is ignored and points on the border count as outside.
        return Mathf.Abs( p.x ) < box_halfsize.x && Mathf.Abs( p.y ) < box_halfsize.y;
    }

    // aとbのx成分がほとんど同じかを調べる。
    public static bool IsNearX( Vector3 a, Vector3 b, float epsilon = 0.0001f )
    {
        return Mathf.Abs( a.x - b.x ) < epsilon;
    }

    // aとbのy成分がほとんど同じかを調べる。
    public static bool IsNearY( Vector3 a, Vector3 b, float epsilon = 0.0001f )
    {
        return Mathf.Abs( a.y - b.y ) < epsilon;
    }

    // aとbのz成分がほとんど同じかを調べる。
    public static bool IsNearZ( Vector3 a, Vector3 b, float epsilon = 0.0001f )
    {
        return Mathf.Abs( a.z - b.z ) < epsilon;
    }

    public static Vector3 Round( Vector3 vec )
    {
        // Mathf.Round sends exact halves to the even integer, so 2.5 becomes 2 and 3.5 becomes 4.
        return new Vector3( 
            Mathf.Round( vec.x ),
            Mathf.Round( vec.y ),
            Mathf.Round( vec.z ) );
    }

    public static void SplitDirHv( out Vector3 h_dir, out Vector3 v_dir, Vector3 src_dir )
    {
        // Example: (3,4,0) splits into (3,0,0) and (0,4,0), normalized to (1,0,0) and (0,1,0); a
        // zero part stays zero after Normalize.
        SplitHv( out h_dir, out v_dir, src_dir );
        h_dir.Normalize();
        v_dir.Normalize();
    }

    public static void SplitHv( out Vector3 h, out Vector3 v, Vector3 src )
    {
        // 水平成分
         h = src;
        // Horizontal means the world XZ plane; the vertical part is whatever y was removed.
        h.y = 0;

        // 垂直成分
        v = src - h;
    }

    public static Vector3 FromToLimit( Vector3 from_vec, Vector3 to_vec, float limit )
    {
        // Moves from from_vec toward to_vec by at most limit. Example: from origin to (10,0,0)
        // with limit 3 gives (3,0,0); when close enough it lands exactly on to_vec.
        Vector3 v = (to_vec - from_vec);
        if( v.sqrMagnitude <= limit * limit )
        {
            return to_vec;
        }

        return from_vec + v.normalized * limit;
    }

    public static Vector2 PolarToEuclid( float radius, float angle_degree )
    {
        return new Vector2(
            radius * Mathf.Cos( angle_degree * Mathf.Deg2Rad ),
            radius * Mathf.Sin( angle_degree * Mathf.Deg2Rad ) );
    }

    // https://docs.unity3d.com/ScriptReference/Vector2.ClampMagnitude.html
    public static Vector3 LimitLength( Vector3 vec, float max_length )
    {
        // Scales down only when too long; shorter vectors, including zero, come back unchanged.
        if( vec.sqrMagnitude > max_length * max_length )
        {
            return vec.normalized * max_length;
        }

        return vec;
    }

    // http://gamedev.stackexchange.com/questions/26004/how-to-detect-2d-line-on-line-collision
    public static float Cross( Vector2 lhs, Vector2 rhs )
    {
        // The z of the 3D cross product; it is positive when rhs turns counterclockwise from lhs
        // in an x-right, y-up plane.
        return lhs.x * rhs.y - lhs.y * rhs.x;
    }

    public static bool IsParallel( Vector2 lhs, Vector2 rhs )
    {
        var cross = Cross( lhs, rhs );

        // A zero cross also counts opposite directions and zero-length vectors as parallel.
        return SoldanexMath.IsNearZero( cross );
    }

    // onNormalへのベクトルと、それに垂直なベクトルにする。
    public static void SepareteHv( out Vector3 horizontal, out Vector3 vertical, Vector3 src, Vector3 onNormal )
    {
        // 垂直成分の算出
        vertical = Vector3.Project( src, onNormal );

        // 水平成分
        horizontal = src - vertical;
    }
}

/// <summary>
/// Draws from UnityEngine.Random with a private state, so its sequence is independent of other
/// callers of the global generator.
/// </summary>
public class MyRandom
{
    /// <summary>
    /// Holds the state that is installed for each draw and saved back after it.
    /// </summary>
    UnityEngine.Random.State mState;

    // 状態を引数にとり、状態を変更してからusing。
    // あとで元に戻す感じ。

    public MyRandom( UnityEngine.Random.State random_state )
    {
        this.mState = random_state;
    }

    public int Range( int min, int max )
    {
        // Order matters: save the global state, install ours, draw, keep the advanced state, then
        // restore the global one. Range's max is exclusive for ints.
        var pre = UnityEngine.Random.state;
        UnityEngine.Random.state =  mState;

        var ret = UnityEngine.Random.Range( min, max );

        // Without storing the advanced state, every call would repeat the same number.
        mState = UnityEngine.Random.state;
        UnityEngine.Random.state = pre;

        return ret;
    }

    public int WeightedIndex( params int[] weights )
    {
        var pre = UnityEngine.Random.state;
        UnityEngine.Random.state =  mState;

        // Any draws SoldanexRandom.WeightedIdx makes from UnityEngine.Random advance this
        // instance's state, not the global one.
        var ret = SoldanexRandom.WeightedIdx( weights );

        mState = UnityEngine.Random.state;
        UnityEngine.Random.state = pre;

        return ret;
    }

    public UnityEngine.Random.State GetState()
    {
        // Random.State is a struct, so the snapshot cannot alter this instance; passing it to a
        // new MyRandom repeats the upcoming sequence.
        return this.mState;
    }
}
