// Stand-in for the Unity engine's GameObject: hierarchy, active state, tag, layer, components,
// Find / FindWithTag and SendMessage (a receiver's exception is logged). A placeholder (the
// instance of a missing prefab) adds the blank component that GetComponent or
// GetComponentInChildren asks it for (a blank Toggle gets a blank Image as its target graphic).
// Not Unity: just enough to run the project.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// GameObject owns its component list with the Transform first, registers itself as a scene
    /// root unless created as an asset, and reports activation and new components to Engine, which
    /// sends the script messages. The lookups walk the components and, through Collect, the child
    /// transforms depth first, skipping destroyed components.
    /// </summary>
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool activeSelfFlag = true;
        internal bool keptOnLoad;
        internal bool isAsset;
        internal bool placeholder;
        private string m_Tag = "Untagged";

        public int layer;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false, false)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, false, false)
        {
            foreach (Type t in components)
                AddComponent(t);
        }

        internal GameObject(string name, bool asAsset, bool asPlaceholder)
        {
            this.name = name;
            isAsset = asAsset;
            placeholder = asPlaceholder;
            m_Transform = asPlaceholder ? new RectTransform() : new Transform();
            m_Transform.owner = this;
            components.Add(m_Transform);
            if (!asAsset)
                Engine.AddRoot(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted as a tag here; Unity throws when the tag is not defined in
            // its tag manager.
            set { m_Tag = value; }
        }

        public bool CompareTag(string value)
        {
            return m_Tag == value;
        }

        public bool activeSelf
        {
            get { return activeSelfFlag; }
        }

        public bool activeInHierarchy
        {
            get
            {
                if (isAsset || destroyed || !activeSelfFlag)
                    return false;
                Transform p = m_Transform.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfFlag == value)
                return;
            bool was = activeInHierarchy;
            activeSelfFlag = value;
            Engine.ActiveChanged(this, was);
        }

        public Component AddComponent(Type componentType)
        {
            if (componentType == typeof(RectTransform) && !(m_Transform is RectTransform))
            {
                RectTransform rt = new RectTransform();
                rt.CopyFrom(m_Transform);
                components[components.IndexOf(m_Transform)] = rt;
                m_Transform = rt;
                return rt;
            }
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.owner = this;
            components.Add(c);
            Engine.ComponentAdded(c);
            return c;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
            {
                if (type.IsInstanceOfType(c) && !c.destroyed)
                    return c;
            }
            return AddBlank(type);
        }

        /// <summary>A placeholder adds the blank component that the code asks it for.</summary>
        private Component AddBlank(Type type)
        {
            if (!placeholder || type.IsAbstract || type.IsInterface || !typeof(Component).IsAssignableFrom(type))
                return null;
            Component blank = AddComponent(type);
            // A prefab's toggle draws through its graphic: a blank one gets a blank Image as target.
            UI.Toggle toggle = blank as UI.Toggle;
            if (toggle != null)
                toggle.targetGraphic = (UI.Graphic)GetComponent(typeof(UI.Image));
            return blank;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components)
            {
                if (c.GetType().Name == type && !c.destroyed)
                    return c;
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            Collect(list, false, true);
            return list.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.Count > 0 ? list[0] : (T)(object)AddBlank(typeof(T));
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            Collect(list, true, includeInactive);
            return list.ToArray();
        }

        internal void Collect<T>(List<T> list, bool children, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy && !isAsset)
                return;
            foreach (Component c in components)
            {
                if (c is T && !c.destroyed)
                    list.Add((T)(object)c);
            }
            if (!children)
                return;
            foreach (Transform child in m_Transform.children.ToArray())
                child.gameObject.Collect(list, true, includeInactive);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null);
        }

        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null)
                    continue;
                MethodInfo m = Engine.FindMethod(mb.GetType(), methodName);
                if (m == null)
                    continue;
                found = true;
                // As in Unity, an exception in the receiver is logged and the sender goes on.
                Engine.Call(() => m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value }));
            }
            if (!found)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1])
                    continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!name.StartsWith("/") || t.parent == null))
                    return go;
            }
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// Unlike Unity, which throws for a tag not defined in the tag manager, an unknown tag here
        /// just finds nothing and gives null.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in Engine.AllGameObjects())
            {
                if (go.activeInHierarchy && go.tag == tag)
                    return go;
            }
            return null;
        }
    }
}
