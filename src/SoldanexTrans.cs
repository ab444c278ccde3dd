/*
 * Static helpers for Unity Transforms: world-axis comparers for sorting, climbing to the root or
 * building a slash-joined name path, and depth-first visits of a hierarchy through the
 * TransformProcess delegate. FindRecursiveByName builds on that visit. Other helpers overwrite
 * single components of position, localPosition or localScale, destroy children, and convert points
 * and vectors using only rotation and position. A separate comparer orders transforms by sibling
 * index.
 */
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Transformのヘルパクラス
/// </summary>
public static class SoldanexTrans {
    /// <summary>
    /// Each comparer returns float.CompareTo on one world-position axis, so it fits the
    /// Comparison&lt;Transform&gt; shape that List.Sort accepts.
    /// </summary>
    public static int CompareByX(Transform a, Transform b) {
        return a.position.x.CompareTo(b.position.x);
    }
    public static int CompareByY(Transform a, Transform b) {
        return a.position.y.CompareTo(b.position.y);
    }
    public static int CompareByZ(Transform a, Transform b) {
        return a.position.z.CompareTo(b.position.z);
    }
    /// <summary>
    /// 根っこのTransformを求める
    /// </summary>
    public static Transform CalcRoot(Transform trans) {
        // Climbs at most 100 parents, so a deeper hierarchy returns the ancestor reached after 100
        // steps rather than the top one.
        for (int i = 0; i < 100; ++i) {
            if (trans.parent == null) {
                break;
            }
            trans = trans.parent;
        }
        return trans;
    }
    public static void RecursiveProcess(Transform owner, TransformProcess transformProcess, bool process_owner = true) {
        if (process_owner) {
            transformProcess(owner);
        }
        foreach (Transform child in owner) {
            // Children are called with the default process_owner of true, so only the starting
            // owner can be skipped, and every node is handled before its children.
            RecursiveProcess(child, transformProcess);
        }
    }
    /// <summary>
    /// 物理的なパス名を求める。
    /// 名前が同じ複数のオブジェクトがあっても、必ず一つ特定できる。
    /// </summary>
    public static string CalcTransformPath(Transform trans) {
        string ret = trans.name;
        // Names are prepended while climbing, so "Hand" under "Arm" under the root "Body" yields
        // "Body/Arm/Hand". Past 1000 ancestors it logs an error and returns an empty string.
        for (int i = 0; i < 1000; ++i) {
            if (trans.parent == null) {
                return ret;
            }
            trans = trans.parent;
            ret = trans.name + "/" + ret;
        }
        Debug.LogError("Unreachable.");
        return "";
    }
    public static Transform Find(Transform parent, string n) {
        return parent.Find(n);
    }
    public static Transform FindSafe(Transform parent, string n) {
        return parent.Find(n);
    }
    public static Transform FindRecursiveByName(Transform parent, string name) {
        Transform ret = null;
        // The start node is visited too, and ret is overwritten on each match, so the last match
        // in visiting order wins; the result is null when nothing matches.
        RecursiveProcess(parent, delegate (Transform t) {
            if (t.gameObject.name == name) {
                ret = t;
            }
        } );
        return ret;
    }
    public static Vector3 GetRelFront(Transform from, Vector3 to) {
        // The target direction is passed with the up axis of from to SoldanexVec.GetVFoot before
        // normalizing.
        return SoldanexVec.GetVFoot(to - from.position, from.up).normalized;
    }
    public static Vector3 GetRelRight(Transform from, Vector3 to) {
        // Rotating the front direction 90 degrees about from.up turns, for example, forward
        // (0,0,1) into right (1,0,0) when up is the world Y axis.
        return Quaternion.AngleAxis(90.0f, from.up) * GetRelFront(from, to);
    }

    // positionを上書き
    public static void x(Transform old, float new_x) { old.position = new Vector3(new_x, old.position.y, old.position.z); }
    public static void y(Transform old, float new_y) { old.position = new Vector3(old.position.x, new_y, old.position.z); }
    public static void z(Transform old, float new_z) { old.position = new Vector3(old.position.x, old.position.y, new_z); }

    // localPositionを上書き
    public static void localX(Transform old, float new_x) { old.localPosition = new Vector3(new_x, old.localPosition.y, old.localPosition.z); }
    public static void localY(Transform old, float new_y) { old.localPosition = new Vector3(old.localPosition.x, new_y, old.localPosition.z); }
    public static void localZ(Transform old, float new_z) { old.localPosition = new Vector3(old.localPosition.x, old.localPosition.y, new_z); }

    // localScaleを上書き
    public static void localSX(Transform old, float new_x) { old.localScale = new Vector3(new_x, old.localScale.y, old.localScale.z); }
    public static void localSY(Transform old, float new_y) { old.localScale = new Vector3(old.localScale.x, new_y, old.localScale.z); }
    public static void localSZ(Transform old, float new_z) { old.localScale = new Vector3(old.localScale.x, old.localScale.y, new_z); }

    /// <summary>
    /// localPosition, localRotation, localScaleを全て
    ///  0,      Quaternion.identity, 1
    /// にする
    /// </summary>
    /// <param name="t"></param>
    public static void LocalAllIdentity(Transform t) {
        t.localPosition = Vector3.zero;
        t.localRotation = Quaternion.identity;
        t.localScale = Vector3.one;
    }
    public static bool IsSelfOrParent(Transform trans, Transform parent) {
        // Only the transform itself or its direct parent counts; a grandparent gives false.
        return trans == parent || trans.parent == parent;
    }

    public static void DestroyAllChild(Transform parent) {
        // 予め取得しておく
        var child_list = new List<Transform>();
        foreach (Transform child in parent) {
            child_list.Add(child);
        }

        foreach (var child in child_list) {
            // プレイモード中はDestroyで、エディタ上ではDestroyImmediateで消す。
            if (Application.isPlaying) {
                // Destroy takes effect later, so the children can still be found under the parent
                // for the rest of this frame.
                UnityEngine.GameObject.Destroy(child.gameObject);
            } else {
                UnityEngine.GameObject.DestroyImmediate(child.gameObject);
            }
        }
    }

    /// <summary>
    /// スケールを反映しないInverseTransformPoint
    /// </summary>
    public static Vector3 InverseTransformPointNoScale(Transform trans, Vector3 point) {
        // Subtracts position and then undoes rotation; with a scale of 2 InverseTransformPoint
        // would halve the offset, while this keeps it in world units.
        var v = point - trans.position;
        return Quaternion.Inverse(trans.rotation) * v;
    }

    /// <summary>
    /// スケールを反映しないTransformPoint
    /// </summary>
    public static Vector3 TransformPointNoScale(Transform trans, Vector3 point) {
        // The inverse of InverseTransformPointNoScale: rotate first, then add position.
        return trans.rotation * point + trans.position;
    }

    /// <summary>
    /// スケールを反映しないTransformVector
    /// </summary>
    public static Vector3 TransformVectorNoScale(Transform trans, Vector3 vec) {
        return trans.rotation * vec;
    }
}


/// <summary>
/// Transformを兄弟リストの格納されているインデックス順で「前になるべきが前」にあるように並び変えて返す
/// </summary>
public class SiblingSort : IComparer<Transform> {
    public int Compare(Transform lhs, Transform rhs) {
        // 親が違うと意味のない比較になる。

        if (lhs == rhs) {
            // Equality here uses Unity's operator, and null entries sort before any transform.
            return 0;
        }
        if (lhs == null) {
            return -1;
        }
        if (rhs == null) {
            return 1;
        }

        // The lower sibling index comes first, e.g. indices 2 and 5 give -1, and 5 and 2 give 1.
        if (lhs.GetSiblingIndex() <= rhs.GetSiblingIndex()) {
            return -1;
        }
        return 1;
    }
}
