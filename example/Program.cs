/*
 * Exercises the helpers once each and prints the results: cell parsing and neighbours, a rectangle
 * test, a path, the HSV of a colour, and a small hierarchy that is then cleared.
 */
using UnityEngine;

// A few calls as a Unity script would make them, run on the stubs/UnityEngine stand-in.
public static class Program
{
    public static void Main()
    {
        // cells
        var cell = Veci2.Parse("B3");
        Debug.Log("B3 is cell " + cell);
        foreach (var adj in Veci2.Adjoins4(cell))
            Debug.Log("  adjoins " + adj + " to the " + (adj - cell).direction);
        var room = new Recti(0, 0, 4, 3);
        Debug.Log("room " + room + " contains (3, 2): " + room.Contains(new Veci2(3, 2)));

        // path
        var path = new[] { Vector3.zero, new Vector3(3, 0, 0), new Vector3(3, 0, 4) };
        Debug.Log("path length " + SoldanexVec.GetPathLength(path));
        Debug.Log("halfway at " + SoldanexVec.CalcPathLerpPosByTime(path, 0.5f));

        // colour
        float h, s, v;
        SoldanexColor.RGBtoHSV(Color.yellow, out h, out s, out v);
        Debug.LogFormat("yellow has hue {0}, saturation {1}, value {2}", h, s, v);

        // scene
        var root = new GameObject("Root");
        var arm = new GameObject("Arm");
        arm.transform.SetParent(root.transform);
        arm.transform.localPosition = new Vector3(1, 0, 0);
        // The root turns after the arm is attached, so a -90 degree turn about y carries the arm's
        // local (1, 0, 0) to world (0, 0, 1).
        root.transform.rotation = Quaternion.Euler(0, -90, 0);
        Debug.Log(SoldanexTrans.CalcTransformPath(arm.transform) + " stands at " + arm.transform.position);
        SoldanexTrans.DestroyAllChild(root.transform);
        Debug.Log("Root has " + root.transform.childCount + " children left");
    }
}
