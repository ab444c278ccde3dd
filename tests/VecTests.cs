/*
 * Checks the vector, direction and random helpers with small worked inputs. Most path checks share
 * Path, an L shape 7 long, running 3 along x and then 4 up y, so every expected distance can be
 * followed by hand. Warnings are checked through the text Logged returns.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

public class VecTests
{
    static readonly Vector3[] Path = { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 4, 0) };

    [Fact]
    public void PathLengthIndexAndLerp()
    {
        Assert.Equal(7, SoldanexVec.GetPathLength(Path), 4);
        float inSeg;
        // Distance 5 is past the first segment's 3, so the index is 1 with 2 into that segment.
        Assert.Equal(1, SoldanexVec.CalcPathIdx(out inSeg, Path, 5));
        Assert.Equal(2, inSeg, 4);
        // A distance of exactly 3 sits at the joint and stays on segment 0 with 3 in, so the
        // boundary belongs to the earlier segment.
        Assert.Equal(0, SoldanexVec.CalcPathIdx(out inSeg, Path, 3));
        Assert.Equal(3, inSeg, 4);

        // 5 along is 2 up the second segment, and distances below 0 or at the full length clamp to
        // the end points.
        Near(new Vector3(3, 2, 0), SoldanexVec.CalcPathLerpPosByDist(Path, 5));
        Near(Path[0], SoldanexVec.CalcPathLerpPosByDist(Path, -1));
        Near(Path[2], SoldanexVec.CalcPathLerpPosByDist(Path, 7));
        // Time is a fraction of the total length: 0.5 of 7 is 3.5, which is 0.5 up the second
        // segment.
        Near(new Vector3(3, 0.5f, 0), SoldanexVec.CalcPathLerpPosByTime(Path, 0.5f));
        Near(Path[2], SoldanexVec.CalcPathLerpPosByTime(Path, 1));
    }

    [Fact]
    public void CalcPathIdxPastTheEndWarnsAndClamps()
    {
        float inSeg = 0;
        int idx = -1;
        // Distance 10 exceeds the length of 7, so a warning is logged, the index stays on the last
        // segment and inSeg is that segment's full 4.
        Assert.Contains("Warning: dist is longer", Logged(() => idx = SoldanexVec.CalcPathIdx(out inSeg, Path, 10)));
        Assert.Equal(1, idx);
        Assert.Equal(4, inSeg, 4);
    }

    [Fact]
    public void SmoothPathPassesThroughEveryPoint()
    {
        var smooth = SoldanexVec.CalcSmoothPath(Path);
        // 31 samples for 3 points gives 15 per segment plus the final point, so point i sits at
        // sample 15 * i.
        Assert.Equal(31, smooth.Length);
        Near(Path[0], smooth[0]);
        Near(Path[1], smooth[15]);
        Near(Path[2], smooth[30]);

        // A closed loop is padded from across the seam: the first segment leaves toward (2, 2, 0).
        var loop = new[] { Vector3.zero, new Vector3(2, 0, 0), new Vector3(2, 2, 0), Vector3.zero };
        // Four points make three segments, so time 1/3 ends the first segment exactly at loop[1].
        Near(loop[1], SoldanexVec.CalcSmoothPos(loop, 1f / 3));
        Near(new Vector3(0.875f, -0.25f, 0), SoldanexVec.CalcSmoothPos(loop, 1f / 6));
    }
}

public class VectorHelperTests
{
    [Fact]
    public void DirectionsXz()
    {
        // The larger of |x| and |z| decides the direction, so a small z beside an x of 1 or -1
        // still gives Right or Left.
        Assert.Equal(eDirection.Right, SoldanexVec.GetDirectionXZ(new Vector3(1, 0, 0.2f)));
        Assert.Equal(eDirection.Left, SoldanexVec.GetDirectionXZ(new Vector3(-1, 0, 0.2f)));
        Assert.Equal(eDirection.Forward, SoldanexVec.GetDirectionXZ(new Vector3(0.5f, 0, 1)));
        Assert.Equal(eDirection.Back, SoldanexVec.GetDirectionXZ(new Vector3(0.5f, 0, -1)));
        // The integer form steps a quarter turn at a time, and 1 gives -x, so the steps run
        // forward, left, back, right.
        Near(Vector3.forward, SoldanexVec.GetDirectionXZ(0));
        Near(new Vector3(-1, 0, 0), SoldanexVec.GetDirectionXZ(1));
        Near(new Vector3(1, 0, 0), SoldanexVec.GetDirectionXZ(3));

        Vector3 front, right;
        SoldanexVec.GetDirLocalFrontRight(out front, out right, eDirection.Left);
        Near(new Vector3(-1, 0, 0), front);
        Near(new Vector3(0, 0, 1), right);
        SoldanexVec.GetDirLocalFrontRight(out front, out right, eDirection.Forward);
        Near(Vector3.forward, front);
        Near(Vector3.right, right);
    }

    [Fact]
    public void SegmentPlaneAndNearest()
    {
        var from = Vector3.zero;
        var to = new Vector3(4, 0, 0);
        // Points are projected onto the line and clamped to the segment, so (-2, 1) gives from and
        // (6, 1) gives to.
        Near(new Vector3(1, 0, 0), SoldanexVec.ProjectPosToSegment(new Vector3(1, 5, 0), from, to));
        Near(from, SoldanexVec.ProjectPosToSegment(new Vector3(-2, 1, 0), from, to));
        Near(to, SoldanexVec.ProjectPosToSegment(new Vector3(6, 1, 0), from, to));

        Near(new Vector3(1, 2, 1), SoldanexVec.CalcIntersectPlaneLine(new Vector3(0, 2, 0), Vector3.up, new Vector3(1, 5, 1), new Vector3(0, -1, 0)));
        // The second start lies below the plane and its direction points away from it, yet it
        // still meets y 2, so the intersection is not limited to the forward direction.
        Near(new Vector3(1, 2, 1), SoldanexVec.CalcIntersectPlaneLine(new Vector3(0, 2, 0), Vector3.up, new Vector3(1, -1, 1), new Vector3(0, -1, 0)));

        var points = new List<Vector3> { new Vector3(5, 0, 0), new Vector3(1, 0, 1), new Vector3(3, 0, 0) };
        float sqr;
        // The squared distances are 25, 2 and 9, so index 1 wins with 2, and the list and array
        // overloads agree.
        Assert.Equal(1, SoldanexVec.CalcNearestIdx(out sqr, points, Vector3.zero));
        Assert.Equal(2, sqr, 4);
        Assert.Equal(1, SoldanexVec.CalcNearestIdx(out sqr, points.ToArray(), Vector3.zero));
        Assert.Equal(2, sqr, 4);
    }

    [Fact]
    public void GridCenterAndInterpolation()
    {
        // With cells of size 1, each coordinate goes to its floor plus a half, so -0.2 gives -0.5
        // and 3.9 gives 3.5.
        Near(new Vector3(1.5f, -0.5f, 3.5f), SoldanexVec.GetNearGridCenter(new Vector3(1.3f, -0.2f, 3.9f), 1));
        // A z cell size of 2 puts 3.9 in the cell from 2 to 4, whose centre is 3.
        Near(new Vector3(1.5f, -0.5f, 3), SoldanexVec.GetNearGridCenter(new Vector3(1.3f, -0.2f, 3.9f), new Vector3(1, 1, 2)));

        var to = new Vector3(10, 0, 0);
        // Smooth at 0.25 is 3t^2 - 2t^3 = 0.15625 and Parabola is t^2 = 0.0625, each scaled by 10;
        // Constant ignores t and uses the extra 0.8.
        Near(new Vector3(1.5625f, 0, 0), SoldanexVec.CalcIpLerp(Vector3.zero, to, 0.25f, eIpType.Smooth));
        Near(new Vector3(2.5f, 0, 0), SoldanexVec.CalcIpLerp(Vector3.zero, to, 0.25f, eIpType.Linear));
        Near(new Vector3(0.625f, 0, 0), SoldanexVec.CalcIpLerp(Vector3.zero, to, 0.25f, eIpType.Parabola));
        Near(new Vector3(8, 0, 0), SoldanexVec.CalcIpLerp(Vector3.zero, to, 0.25f, eIpType.Constant, 0.8f));
        Near(to, SoldanexVec.CalcIpLerp(Vector3.zero, to, 1, eIpType.Smooth));
    }

    [Fact]
    public void ParabollicShootReachesTheTarget()
    {
        // targetY 0: up sqrt(2 * 10 * 5) = 10, flight time 2, so forward 20 / 2.
        Near(new Vector3(0, 10, 10), SoldanexVec.GetParabollicShootV0(Vector3.forward, Vector3.up, 0, 20, 5, 10));
        // targetY 5: up sqrt(2 * 10 * 10), reaching y 5 on the way down after 2.414.
        Near(new Vector3(0, 14.1421f, 8.2843f), SoldanexVec.GetParabollicShootV0(Vector3.forward, Vector3.up, 5, 20, 5, 10));
    }

    [Fact]
    public void MyRandomRepeatsAndLeavesTheGlobalSequence()
    {
        Random.InitState(42);
        var start = Random.state;
        var a = new MyRandom(start);
        var b = new MyRandom(start);
        var global = Enumerable.Range(0, 8).Select(_ => Random.Range(0, 1000)).ToList();
        // Restoring start rewinds the global sequence, so the draws in the loop can be compared
        // with global.
        Random.state = start;

        var drawsA = new List<int>();
        var drawsB = new List<int>();
        var globalAfter = new List<int>();
        // Global draws are interleaved with those of a and b: an unchanged global sequence shows
        // MyRandom leaves it alone, and equal drawsA and drawsB show that two instances built from
        // one state give one sequence.
        for (int i = 0; i < 4; i++)
        {
            drawsA.Add(a.Range(0, 1000));
            drawsA.Add(a.WeightedIndex(1, 2, 3, 4));
            globalAfter.Add(Random.Range(0, 1000));
            globalAfter.Add(Random.Range(0, 1000));
            drawsB.Add(b.Range(0, 1000));
            drawsB.Add(b.WeightedIndex(1, 2, 3, 4));
        }
        Assert.Equal(drawsA, drawsB);
        Assert.Equal(global, globalAfter);
        // GetState after a's draws captures the same position b has reached, so a new instance
        // built from it continues the sequence.
        Assert.Equal(new MyRandom(a.GetState()).Range(0, 1000), b.Range(0, 1000));
    }

    [Fact]
    public void WeightedIndexFollowsTheWeights()
    {
        var random = new MyRandom(Random.state);
        // Only index 1 has any weight, so every draw returns it.
        Assert.All(Enumerable.Range(0, 50), _ => Assert.Equal(1, random.WeightedIndex(0, 5, 0)));
        // Weights 1 and 3 give index 1 three chances in four, about 3000 of 4000, and the range
        // leaves room for sampling noise.
        int ones = Enumerable.Range(0, 4000).Count(_ => random.WeightedIndex(1, 3) == 1);
        Assert.InRange(ones, 2800, 3200);
    }
}
