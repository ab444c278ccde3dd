// Stand-in for the Unity engine: scene objects and components, kept in a list of live objects.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// There is no == overload here, so a destroyed object still differs from null, unlike in
    /// Unity.
    /// </summary>
    public class Object
    {
        static readonly List<Object> s_Live = new List<Object>();

        string m_Name;

        public Object() { s_Live.Add(this); }

        public virtual string name
        {
            get { return m_Name; }
            set { m_Name = value; }
        }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        public static T FindObjectOfType<T>() where T : Object
        {
            // Inactive objects are found too, while Unity's FindObjectOfType skips them by
            // default.
            return s_Live.OfType<T>().FirstOrDefault();
        }

        /// <summary>There is no frame loop here, so Destroy acts at once, as DestroyImmediate does.</summary>
        public static void Destroy(Object obj) { DestroyImmediate(obj); }

        /// <summary>A GameObject goes with its components and its children, out of its parent.</summary>
        public static void DestroyImmediate(Object obj)
        {
            s_Live.Remove(obj);
            var go = obj as GameObject;
            if (go != null)
            {
                foreach (var child in go.transform.Cast<Transform>().ToList())
                    DestroyImmediate(child.gameObject);
                go.transform.SetParent(null);
                foreach (var comp in go.m_Components)
                    s_Live.Remove(comp);
                go.m_Components.Clear();
            }
            var component = obj as Component;
            if (component != null)
                component.gameObject.m_Components.Remove(component);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        public override string name
        {
            get { return gameObject.name; }
            set { gameObject.name = value; }
        }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;

        /// <summary>
        /// Only sets the flag, while Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) { activeSelf = value; }

        public T AddComponent<T>() where T : Component, new()
        {
            var comp = new T();
            comp.gameObject = this;
            m_Components.Add(comp);
            return comp;
        }

        public T GetComponent<T>() { return m_Components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return m_Components.OfType<T>().ToArray(); }
    }
}
