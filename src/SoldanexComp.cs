/*
 * Wraps GetComponent lookups on a component itself and on its named children, siblings, parents
 * and descendants, returning null when nothing is found. The Get forms log an error for a missing
 * parent, child or interface, while the Try forms stay silent. Child paths go through
 * Transform.Find, so they are relative to the given parent and may contain slashes.
 */
using UnityEngine;

public static class SoldanexComp
{
    public static T TryGet<T>(Object context, Component behaviour) where T : Component
    {
        return GetImpl<T>(context, behaviour, false);
    }

    /// <summary>
    /// A missing child returns null before GetImpl is reached.
    /// </summary>
    public static T TryGetChild<T>(Component parent, string path) where T : Component
    {
        var child = parent.transform.Find(path);
        if (child == null)return null;

        return GetImpl<T>(parent, child, false);
    }
    /// <summary>
    /// The path is treated as a format string only when args are passed, e.g. "Slot{0}" with 3
    /// becomes "Slot3"; without args any braces stay literal.
    /// </summary>
    public static T GetChild<T>(Component parent, string path, params object[] args) where T : Component
    {
        path = (args != null && args.Length != 0) ?string.Format(path, args) : path;
        if (parent == null)
        {
            Debug.LogErrorFormat("parent is null. query child: {0}", path );
            return null;
        }
        var child = parent.transform.Find(path);
        if (child == null)
        {
            Debug.LogErrorFormat(parent, "{0} has no child[{1}]", parent, path);
            return null;
        }

        return GetImpl<T>(parent, child, true);
    }
    /// <summary>
    /// Always returns max_num entries for indexes start_idx to start_idx + max_num - 1, stored from
    /// slot 0, with null wherever a child is missing, e.g. start 1 and max 3 query indexes 1 to 3.
    /// </summary>
    public static T[] GetIdxChilds<T>(Component parent, string path_format, int max_num, int start_idx = 0) where T : Component
    {
        var ret = new T[max_num];
        for (int i = start_idx; i < max_num+start_idx; i++)
        {
            ret[i - start_idx] = SoldanexComp.TryGetChild<T>(parent, string.Format(path_format, i));
        }

        return ret;
    }
    /// <summary>
    /// Stops at the first missing index, so a gap hides all later children; the 100000 bound only
    /// caps the loop.
    /// </summary>
    public static T[] GetIdxChildsAll<T>(Component parent, string path_format, bool is_need = true, int start_idx = 0) where T : Component
    {
        var retList = new System.Collections.Generic.List<T>();
        for (int i = start_idx; i < 100000; i++)
        {
            var child = SoldanexComp.TryGetChild<T>(parent, string.Format(path_format, i));
            if (child == null)
                break;
            retList.Add(child);
        }
        return retList.ToArray();
    }
    /// <summary>
    /// Returns the first MonoBehaviour in component order that implements T and logs against
    /// context when none does; TryGetInterface runs the same scan without logging.
    /// </summary>
    public static T GetInterface<T>(Object context, Component behaviour) where T : class
    {
        foreach (MonoBehaviour script in behaviour.GetComponents<MonoBehaviour>())
        {
            if (script is T)
                return script as T;
        }
        Debug.LogErrorFormat(context, behaviour.gameObject + " has no " + typeof(T) + " in component");
        return null;
    }
    public static T TryGetInterface<T>(Object context, Component behaviour) where T : class
    {
        foreach (MonoBehaviour script in behaviour.GetComponents<MonoBehaviour>())
        {
            if (script is T)
                return script as T;
        }
        return null;
    }

    public static T Get<T>(Object context, Component behaviour) where T : Component
    {
        return GetImpl<T>(context, behaviour, true);
    }
    /// <summary>
    /// The same first-match scan, limited to components of type S.
    /// </summary>
    public static T TryGetWithCast<S, T>(Object context, Component behaviour)
        where S : Component
        where T : class
    {
        foreach (S script in behaviour.GetComponents<S>())
        {
            if (script is T)
                return script as T;
        }
        return null;
    }
    /// <summary>
    /// A root object has no parent, so GetImpl receives null and the result is null.
    /// </summary>
    public static T GetParent<T>(Component self) where T : Component
    {
        return GetImpl<T>(self, self.transform.parent, true);
    }
    public static T GetWithCast<S, T>(Object context, Component behaviour)
        where S : Component
        where T : class
    {
        return TryGetWithCast<S, T>(context, behaviour);
    }

    /// <summary>
    /// A null behaviour returns null without calling GetComponent.
    /// </summary>
    private static T GetImpl<T>(Object context, Component behaviour, bool is_safe) where T : Component
    {
        if (behaviour == null)
        {
            return null;
        }
        var comp = behaviour.GetComponent<T>();
        return comp;
    }

    public static T FindObjectOfTypeSafe<T>(Object context = null) where T : Component
    {
        return Object.FindObjectOfType<T>();
    }
    /// <summary>
    /// Starts at the component's own transform and walks up through its parents, returning the
    /// first T; passing the root gives null, and after 100 levels it logs an error and returns
    /// null.
    /// </summary>
    public static T TryGetInParentsOrMe<T>(Object context, Component component) where T : Component
    {
        var trans = component.transform;
        for (int i = 0; i < 100; i++)
        {
            if (trans == null)
            {
                return null;
            }
            var ret = trans.GetComponent<T>();
            if (ret != null)
                return ret;

            trans = trans.parent;
        }
        Debug.LogErrorFormat("Too deep hierarchy tree. (>100)");
        return null;
    }
    public static T GetInParentsOrMe<T>(Object context, Component component) where T : Component
    {
        var ret = TryGetInParentsOrMe<T>(context, component);
        if (ret == null)
        {
            Debug.LogErrorFormat(context, "[{0}] has no [{1}] in parents.", component, typeof(T));
        }
        return ret;
    }
    /// <summary>
    /// Resolves the path relative to the component's parent, so it finds siblings, with the same
    /// formatting and error logging as GetChild.
    /// </summary>
    public static T GetBrother<T>(Component child, string path, params object[] args) where T : Component
    {
        return GetChild<T>(child.transform.parent, path, args);
    }
    /// <summary>
    /// Collects at most one T per transform visited by SoldanexTrans.RecursiveProcess; with
    /// active_only, a transform is skipped by its own activeSelf flag alone, and the early return
    /// skips only that transform.
    /// </summary>
    public static T[] FindAllInDescendants<T>(Component comp, bool include_me = false, bool active_only = false)where T : Component
    {
        var ret = new System.Collections.Generic.List<T>();
        SoldanexTrans.RecursiveProcess(comp.transform, (trans) =>
        {
            if (active_only && !trans.gameObject.activeSelf)return;

            T inst = trans.GetComponent<T>();
            if (inst != null)
                ret.Add(inst);
        }, include_me);

        return ret.ToArray();
    }
}
