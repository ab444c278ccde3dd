/*
 * xUnit tests pin down the integer cell types Veci2, Veci3 and Recti: arithmetic, ordering,
 * direction lookups, the two text forms Parse accepts, neighbourhoods, filling a region from its
 * outline, and rectangle queries. Failure paths are checked twice, through the text Helpers.Logged
 * returns for the call and through the value the call hands back after logging. Cells lie on the
 * x-z plane, with the second Veci2 coordinate matching a Vector3's z.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

public class CellTests
{
    static Veci2 V(int x, int z) { return new Veci2(x, z); }

    [Fact]
    public void Veci2ArithmeticOrderingAndDirections()
    {
        Assert.Equal(V(4, 6), V(1, 2) + V(3, 4));
        Assert.Equal(V(-2, -2), V(1, 2) - V(3, 4));
        Assert.Equal(V(3, 6), 3 * V(1, 2));
        // Division truncates toward zero, so -3 / 2 gives -1, not -2.
        Assert.Equal(V(-1, 1), V(-3, 3) / 2);
        // Ordering compares x first and looks at z only on a tie, so (1, 5) < (2, 0) and sorting
        // follows the same rule.
        Assert.True(V(1, 5) < V(2, 0) && V(1, 2) < V(1, 3) && V(2, 0) > V(1, 9));
        var sorted = new List<Veci2> { V(2, 0), V(1, 5), V(1, 2) };
        sorted.Sort();
        Assert.Equal(new[] { V(1, 2), V(1, 5), V(2, 0) }, sorted);

        Assert.Equal(eDirection.Left, Veci2.GetDirection(V(-1, 0)));
        // Only unit steps have a four-way direction, and (2, 0) gives the Size value.
        Assert.Equal(eDirection.Size, Veci2.GetDirection(V(2, 0)));
        // Eight-way names are angles from +x toward +z: (1, 1) is A45, (-1, 1) A135 and (1, -1)
        // A315.
        Assert.Equal(eDirection.A315, Veci2.GetDirection8(V(1, -1)));
        // For a Vector3 the larger of |x| and |z| decides: (0.2, -1) is Back and (1, 0.5) is
        // Right.
        Assert.Equal(eDirection.Back, Veci2.GetDirection(new Vector3(0.2f, 0, -1)));
        Assert.Equal(eDirection.Right, Veci2.GetDirection(new Vector3(1, 0, 0.5f)));
        Assert.Equal(V(0, -1), Veci2.GetDirVec(eDirection.Back));
        Assert.Equal(V(1, 1), Veci2.GetDirVec8(eDirection.A45));
        Assert.Equal(V(-1, 1), Veci2.GetDirVec8(eDirection.A135));
        // The dominant axis keeps its sign and the other becomes 0, so (1, -3) gives (0, -1) and
        // zero stays zero.
        Assert.Equal(V(0, -1), V(1, -3).GetDirVec());
        Assert.Equal(V(0, 0), V(0, 0).GetDirVec());

        // A quarter turn about y takes forward to right.
        Assert.Equal(V(1, 0), Quaternion.Euler(0, 90, 0) * V(0, 1));
        // The same turn takes right (1, 0) to back (0, -1), matching the quaternion maths on (1,
        // 0, 0).
        Assert.Equal(V(0, -1), Quaternion.Euler(0, 90, 0) * V(1, 0));
    }

    [Fact]
    public void GetDirVecLogsADiagonalAndGivesZero()
    {
        // Seeded with (9, 9), so the next assert shows that the call itself returned zero.
        var result = V(9, 9);
        Assert.Contains("is not a Direction", Logged(() => result = Veci2.GetDirVec(eDirection.A135)));
        Assert.Equal(Veci2.zero, result);
        // A plain four-way direction logs nothing.
        Assert.Equal("", Logged(() => Veci2.GetDirVec(eDirection.Right)));
    }

    [Fact]
    public void ParseCellAddresses()
    {
        Assert.Equal(V(3, 4), Veci2.Parse("3,4"));
        Assert.Equal(V(2, 1), Veci2.Parse("B3"));
        // Letters run A as 0 to Z as 25, then AA as 26, so AB is 27 for z, and 12 less one gives x
        // = 11.
        Assert.Equal(V(11, 27), Veci2.Parse("AB12"));
        // Text after a colon does not change a Veci2.
        Assert.Equal(V(3, 4), Veci2.Parse("3,4:7"));
        // A letter with no number gives invalid.
        Assert.Equal(Veci2.invalid, Veci2.Parse("A"));
        Assert.Equal(new Veci3(3, 4, 5), Veci3.Parse("3,4,5"));
        // The letter form gives z = 0 in Veci3 even with a ':9' suffix.
        Assert.Equal(new Veci3(2, 1, 0), Veci3.Parse("B3:9"));
        Assert.Equal(new Veci3(11, 27, 0), Veci3.Parse("AB12"));
        Assert.Equal(Veci3.invalid, Veci3.Parse("A"));
    }

    [Fact]
    public void ParseOfNeitherFormLogsAndGivesInvalid()
    {
        var cell = Veci2.zero;
        // A bare number fits neither the comma form nor the letter form, so Parse logs a parse
        // error and returns invalid.
        Assert.Contains("parse error", Logged(() => cell = Veci2.Parse("12")));
        Assert.Equal(Veci2.invalid, cell);
        var cell3 = Veci3.zero;
        Assert.Contains("parse error", Logged(() => cell3 = Veci3.Parse("12")));
        Assert.Equal(Veci3.invalid, cell3);
    }

    [Fact]
    public void Neighbourhoods()
    {
        // The order is +z, -x, -z, +x, that is forward, left, back, right.
        Assert.Equal(new[] { V(3, 4), V(2, 3), V(3, 2), V(4, 3) }, Veci2.Adjoins4(V(3, 3)));
        // Veci3 neighbours come as +x, -x, +y, -y, +z, -z.
        Assert.Equal(new[] { new Veci3(2, 1, 1), new Veci3(0, 1, 1), new Veci3(1, 2, 1), new Veci3(1, 0, 1), new Veci3(1, 1, 2), new Veci3(1, 1, 0) },
            Veci3.Adjoins6(Veci3.one));

        Assert.Equal(new[] { V(5, 5) }, Veci2.GatherManhattanRange(0, V(5, 5)));
        // Range 1 is the centre followed by the four Adjoins4 cells in the same order.
        Assert.Equal(new[] { V(5, 5), V(5, 6), V(4, 5), V(5, 4), V(6, 5) }, Veci2.GatherManhattanRange(1, V(5, 5)));
        var range2 = Veci2.GatherManhattanRange(2, V(5, 5));
        // Range 2 holds 1 + 4 + 8 = 13 distinct cells, with the centre first and distances never
        // falling along the list.
        Assert.Equal(13, range2.Distinct().Count());
        Assert.Equal(13, range2.Count);
        Assert.Equal(V(5, 5), range2[0]);
        var dists = range2.Select(p => (p - V(5, 5)).manMag).ToList();
        Assert.Equal(dists.OrderBy(d => d), dists);
        Assert.Equal(2, dists.Max());

        // Size 3 centred on (5, 5) spans 4 to 6 on both axes.
        var square = Veci2.GetSizedSquare(V(5, 5), 3);
        Assert.Equal(9, square.Count);
        Assert.Equal(V(4, 4), square.Min());
        Assert.Equal(V(6, 6), square.Max());
    }

    /// <summary>
    /// Reads a text picture: the row index is z, the column is x, and 'B' marks a border cell.
    /// </summary>
    static List<Veci2> Outline(params string[] rows)
    {
        var cells = new List<Veci2>();
        for (int z = 0; z < rows.Length; z++)
            for (int x = 0; x < rows[z].Length; x++)
                if (rows[z][x] == 'B') cells.Add(V(x, z));
        return cells;
    }

    [Fact]
    public void RegionFillOfARectangleAndAnL()
    {
        // A 4 by 4 ring leaves the 2 by 2 inside.
        var rect = Veci2.MakeInnerDomainFromPerimeter(Outline("BBBB", "B..B", "B..B", "BBBB"));
        Assert.Equal(new[] { V(1, 1), V(1, 2), V(2, 1), V(2, 2) }, rect.OrderBy(p => p));

        List<Veci2> inner = null;
        // The inside is row z = 1 for x 1 to 5, plus x 1 and 2 for z 2 to 4, which makes 11 cells.
        // The dots right of the lower leg lie outside and must stay unfilled, and the call must
        // log nothing.
        var log = Logged(() => inner = Veci2.MakeInnerDomainFromPerimeter(Outline(
            "BBBBBBB",
            "B.....B",
            "B..BBBB",
            "B..B...",
            "B..B...",
            "BBBB...")));
        Assert.Equal("", log);
        Assert.Equal(new[] { V(1, 1), V(1, 2), V(1, 3), V(1, 4), V(2, 1), V(2, 2), V(2, 3), V(2, 4), V(3, 1), V(4, 1), V(5, 1) },
            inner.OrderBy(p => p));
    }

    [Fact]
    public void RectiContainsIntersectExpandAndBounds()
    {
        var r = new Recti(0, 0, 2, 2);
        Assert.True(r.Contains(V(1, 1)));
        // Max is exclusive, so (2, 1) lies outside a box from (0, 0) to (2, 2).
        Assert.False(r.Contains(V(2, 1)));
        // A rectangle may share the outer max edge and still be contained.
        Assert.True(new Recti(0, 0, 4, 4).Contains(new Recti(1, 1, 4, 4)));
        Assert.False(new Recti(0, 0, 4, 4).Contains(new Recti(1, 1, 5, 4)));

        // Boxes that only touch at x = 2 do not intersect, since max is exclusive.
        Assert.False(Recti.Intersect(new Recti(0, 0, 2, 2), new Recti(2, 0, 4, 2)));
        Assert.True(Recti.Intersect(new Recti(0, 0, 3, 2), new Recti(2, 1, 4, 2)));
        Assert.False(Recti.Intersect(new Recti(0, 0, 3, 2), new Recti(2, 2, 4, 3)));

        // Growing to (5, -1) sets max x to 6, one past the point, and min z to -1.
        r.ExpandWith(V(5, -1));
        Assert.Equal(V(0, -1), r.Min);
        Assert.Equal(V(6, 2), r.Max);

        // Max is one past the largest cell, so (4, 3) becomes (5, 4). An empty list gives a zero
        // max.
        var bounds = Recti.MakeBounds(new List<Veci2> { V(2, 3), V(4, 1) });
        Assert.Equal(V(2, 1), bounds.Min);
        Assert.Equal(V(5, 4), bounds.Max);
        Assert.Equal(Veci2.zero, Recti.MakeBounds(new List<Veci2>()).Max);

        // x runs in the outer loop and z in the inner one.
        Assert.Equal(new[] { V(0, 0), V(0, 1), V(0, 2), V(1, 0), V(1, 1), V(1, 2) }, new Recti(0, 0, 2, 3).ForEach());
        // min x equals max x, so nothing is yielded.
        Assert.Empty(new Recti(2, 2, 2, 5).ForEach());
    }

    [Fact]
    public void RectiDirToAdjoinPos()
    {
        // A cell one step outside a side names that side: z = -1 is Back, z = max is Forward, x =
        // -1 is Left and x = max is Right.
        Assert.Equal(eDirection.Back, Recti.CalcDirToAdjoinPos(V(1, -1), V(0, 0), V(2, 2)));
        Assert.Equal(eDirection.Forward, Recti.CalcDirToAdjoinPos(V(1, 2), V(0, 0), V(2, 2)));
        Assert.Equal(eDirection.Left, Recti.CalcDirToAdjoinPos(V(-1, 0), V(0, 0), V(2, 2)));
        Assert.Equal(eDirection.Right, Recti.CalcDirToAdjoinPos(V(2, 1), V(0, 0), V(2, 2)));

        var dir = eDirection.Back;
        // A diagonal corner touches no side, so the call logs and returns Forward.
        Assert.Contains("(-1, -1) doesnt adjoin", Logged(() => dir = Recti.CalcDirToAdjoinPos(V(-1, -1), V(0, 0), V(2, 2))));
        Assert.Equal(eDirection.Forward, dir);
    }

    [Fact]
    public void Veci3ArithmeticOrderingIndexerAndProjection()
    {
        var a = new Veci3(1, 2, 3);
        Assert.Equal(new Veci3(2, 4, 6), a + a);
        Assert.Equal(new Veci3(0, 1, 2), a - Veci3.one);
        // Veci3 division also truncates toward zero.
        Assert.Equal(new Veci3(-1, 1, 0), new Veci3(-3, 3, 0) / 2);
        // Ordering is by x, then y, then z.
        Assert.True(a < new Veci3(1, 3, 0) && a > new Veci3(1, 2, 2));
        var sorted = new List<Veci3> { new Veci3(1, 3, 0), a, new Veci3(0, 9, 9) };
        sorted.Sort();
        Assert.Equal(new[] { new Veci3(0, 9, 9), a, new Veci3(1, 3, 0) }, sorted);

        Assert.Equal(new[] { 1, 2, 3 }, new[] { a[0], a[1], a[2] });
        // The indexer also writes: 0 is x, 1 is y and 2 is z.
        a[1] = 7;
        Assert.Equal(new Veci3(1, 7, 3), a);

        // The given axis is dropped and the other two keep cyclic order: axis 0 gives (y, z), 1
        // gives (z, x) and 2 gives (x, y).
        Assert.Equal(new Veci2(7, 3), a.GetAxisProjection(0));
        Assert.Equal(new Veci2(3, 1), a.GetAxisProjection(1));
        Assert.Equal(new Veci2(1, 7), a.GetAxisProjection(2));
    }

    [Fact]
    public void Veci3OutOfRangeAxisLogs()
    {
        var a = new Veci3(1, 2, 3);
        int read = -1;
        // An out-of-range axis logs; a read gives 0 and a write leaves the vector unchanged.
        Assert.Contains("Cannot access Veci3 by 3", Logged(() => read = a[3]));
        Assert.Equal(0, read);
        Assert.Contains("Cannot access Veci3 by -1", Logged(() => a[-1] = 9));
        Assert.Equal(new Veci3(1, 2, 3), a);
        var projection = Veci2.one;
        // An out-of-range projection logs and gives zero.
        Assert.Contains("Cannot access Veci3 by 3", Logged(() => projection = a.GetAxisProjection(3)));
        Assert.Equal(Veci2.zero, projection);
    }
}
