/*
 * Builds small hierarchies of fresh GameObjects and checks the transform, component and camera
 * helpers against them. Node and At are the shared builders. Every test makes its own objects, so
 * the results depend only on what that test creates. Lookups that miss are checked both for their
 * null result and for the text they log.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Helpers;

/// <summary>
/// Empty component that exists only as something to find in a hierarchy.
/// </summary>
public class Marker : MonoBehaviour { }

public interface IGreeter { }

/// <summary>
/// The only component here that implements IGreeter, so interface lookups can find only it.
/// </summary>
public class Greeter : MonoBehaviour, IGreeter { }

public class SceneTests
{
    /// <summary>
    /// Nested and private, so only these tests can add it, and finding none after DestroyAllChild
    /// shows that the child holding it is gone.
    /// </summary>
    class Doomed : MonoBehaviour { }

    /// <summary>
    /// Creates a named object, and a null parent leaves it at the scene root.
    /// </summary>
    static Transform Node(string name, Transform parent = null)
    {
        var t = new GameObject(name).transform;
        t.SetParent(parent);
        return t;
    }

    static Transform At(float x)
    {
        var t = Node("At" + x);
        t.position = new Vector3(x, 0, 0);
        return t;
    }

    [Fact]
    public void TransPathsAndSearch()
    {
        var root = Node("Root");
        var body = Node("Body", root);
        var arm = Node("Arm", body);
        var lastArm = Node("Arm", root);

        Assert.Same(root, SoldanexTrans.CalcRoot(arm));
        Assert.Equal("Root/Body/Arm", SoldanexTrans.CalcTransformPath(arm));
        // Two children are named Arm: from root the search returns the direct child lastArm rather
        // than the deeper one under Body, while starting from body finds the deeper one.
        Assert.Same(lastArm, SoldanexTrans.FindRecursiveByName(root, "Arm"));
        Assert.Same(arm, SoldanexTrans.FindRecursiveByName(body, "Arm"));
        Assert.Null(SoldanexTrans.FindRecursiveByName(root, "Leg"));
    }

    [Fact]
    public void CompareByXSorts()
    {
        // The x values differ by 0.8, which would truncate to 0 as an int, so these checks show
        // the sign is kept for gaps under one.
        Assert.Equal(1, SoldanexTrans.CompareByX(At(2.9f), At(2.1f)));
        Assert.Equal(-1, SoldanexTrans.CompareByX(At(2.1f), At(2.9f)));
        var list = new List<Transform> { At(0.5f), At(0.2f), At(-3) };
        list.Sort(SoldanexTrans.CompareByX);
        Assert.Equal(new[] { -3f, 0.2f, 0.5f }, list.Select(t => t.position.x));
    }

    [Fact]
    public void NoScalePointTransforms()
    {
        var t = Node("Turned");
        t.position = new Vector3(1, 0, 0);
        t.rotation = Quaternion.Euler(0, 90, 0);
        t.localScale = new Vector3(2, 2, 2);
        // At (1, 0, 0) and turned 90 degrees about y, local forward points to world +x, so forward
        // lands at (2, 0, 0) and the scale of 2 is ignored; with the scale applied it would land
        // at (3, 0, 0).
        Near(new Vector3(2, 0, 0), SoldanexTrans.TransformPointNoScale(t, Vector3.forward));
        Near(Vector3.forward, SoldanexTrans.InverseTransformPointNoScale(t, new Vector3(2, 0, 0)));
        // Right turned 90 degrees about y points to -z, and the vector form adds no position.
        Near(new Vector3(0, 0, -1), SoldanexTrans.TransformVectorNoScale(t, Vector3.right));
    }

    [Fact]
    public void DestroyAllChildAndSiblingSort()
    {
        var root = Node("Root");
        var a = Node("A", root);
        var b = Node("B", root);
        var c = Node("C", root);
        var list = new List<Transform> { c, null, a, b };
        // SiblingSort puts null first and then orders by sibling index, so c, which was added
        // last, ends after a and b whatever the list order.
        list.Sort(new SiblingSort());
        Assert.Equal(new[] { null, a, b, c }, list);

        c.gameObject.AddComponent<Doomed>();
        Assert.NotNull(Object.FindObjectOfType<Doomed>());
        SoldanexTrans.DestroyAllChild(root);
        Assert.Equal(0, root.childCount);
        Assert.Null(Object.FindObjectOfType<Doomed>());
    }

    [Fact]
    public void CompChildrenAndInterfaces()
    {
        var root = Node("Root");
        var items = Enumerable.Range(0, 3).Select(i => Node("Item" + i, root).gameObject.AddComponent<Marker>()).ToArray();
        var greeter = items[1].gameObject.AddComponent<Greeter>();

        // The child name comes from a format and its arguments, so Item{0} with 2 looks up Item2;
        // with no arguments the name is used as written.
        Assert.Same(items[2], SoldanexComp.GetChild<Marker>(root, "Item{0}", 2));
        Assert.Same(items[0], SoldanexComp.GetChild<Marker>(root, "Item0"));
        // Three names are read starting at index 1, which gives Item1, Item2 and Item3; Item3 does
        // not exist, so its slot is null.
        Assert.Equal(new[] { items[1], items[2], null }, SoldanexComp.GetIdxChilds<Marker>(root, "Item{0}", 3, 1));
        Assert.Same(greeter, SoldanexComp.GetInterface<IGreeter>(root, items[1]));
        // Starting from greeter, the Marker on the same object is found, so the object itself is
        // checked before its parents.
        Assert.Same(items[1], SoldanexComp.GetInParentsOrMe<Marker>(root, greeter));
    }

    [Fact]
    public void CompMissesAreLogged()
    {
        var root = Node("Root");
        var child = Node("Child", root).gameObject.AddComponent<Marker>();
        Marker missingChild = child;
        // missingChild starts non-null, so the null check proves the miss overwrote it.
        Assert.Contains("has no child[Item9]", Logged(() => missingChild = SoldanexComp.GetChild<Marker>(root, "Item{0}", 9)));
        Assert.Null(missingChild);
        IGreeter missingInterface = null;
        Assert.Contains("has no IGreeter", Logged(() => missingInterface = SoldanexComp.GetInterface<IGreeter>(root, child)));
        Assert.Null(missingInterface);
        Greeter missingParent = null;
        Assert.Contains("has no [Greeter] in parents", Logged(() => missingParent = SoldanexComp.GetInParentsOrMe<Greeter>(root, child)));
        Assert.Null(missingParent);
    }

    [Fact]
    public void FindAllInDescendants()
    {
        var root = Node("Root").gameObject.AddComponent<Marker>();
        var child = Node("Child", root.transform).gameObject.AddComponent<Marker>();
        var grandchild = Node("Grandchild", child.transform).gameObject.AddComponent<Marker>();

        Assert.Equal(new[] { child, grandchild }, SoldanexComp.FindAllInDescendants<Marker>(root));
        // Without the second argument the root's own Marker is left out; passing true includes it
        // first.
        Assert.Equal(new[] { root, child, grandchild }, SoldanexComp.FindAllInDescendants<Marker>(root, true));
        child.gameObject.SetActive(false);
        // With the third argument true, the inactive child is skipped while the grandchild under
        // it is still returned.
        Assert.Equal(new[] { root, grandchild }, SoldanexComp.FindAllInDescendants<Marker>(root, true, true));
    }

    [Fact]
    public void ScreenToWorldPointFlex()
    {
        Screen.SetResolution(200, 100, false);
        var camera = Node("Camera").gameObject.AddComponent<Camera>();
        camera.orthographic = true;
        camera.orthographicSize = 5;
        camera.transform.position = new Vector3(0, 0, -10);

        // Three quarters across and up the screen: half of the half-extents (10, 5).
        Near(new Vector3(5, 2.5f, 0), SoldanexCamera.ScreenToWorldPointFlex(camera, new Vector3(150, 75, 10)));
        // Rendering into a 100 by 50 texture leaves the same screen point mapping to the same
        // world point, so the point is not read in the texture's own pixels.
        camera.targetTexture = new RenderTexture(100, 50, 0);
        Near(new Vector3(5, 2.5f, 0), SoldanexCamera.ScreenToWorldPointFlex(camera, new Vector3(150, 75, 10)));
        // The screen origin maps to the bottom-left corner (-10, -5): the half-height is
        // orthographicSize 5, and the half-width is 5 times the aspect of 2.
        Near(new Vector3(-10, -5, 0), SoldanexCamera.ScreenToWorldPointFlex(camera, new Vector3(0, 0, 10)));
    }
}
