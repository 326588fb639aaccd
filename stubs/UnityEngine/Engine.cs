// Stand-in for the Unity player's loop (not a Unity type): the host calls Frame() to run one frame
// of Awake/OnEnable/Start/FixedUpdate/Update/coroutines/invokes/LateUpdate/OnGUI, deferred
// destroys and scene loads, on a virtual clock (while the app is paused, Run moves only the
// real-time clock). Not Unity: just enough to run the project.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Frame advances Time, runs Start on newly awoken scripts, then FixedUpdate, Update, built-in
    /// component updates, coroutines, invokes, LateUpdate and OnGUI, and ends with due destroys,
    /// any pending scene load and the input reset. Scripts reach it through GameObject and
    /// MonoBehaviour calls, and the activation, destroy and clone paths keep the awoken,
    /// enableCalled and started flags that Broadcast and RunStarts check.
    /// </summary>
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
        private static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static Action pendingScene;
        private static bool paused;

        private class InvokeEntry
        {
            public MonoBehaviour target;
            public string method;
            public float time;
            public float repeat;
        }

        /// <summary>Runs one frame: the clock moves on by 1/Application.targetFrameRate.</summary>
        public static void Frame()
        {
            Time.Advance();
            RunStarts();
            // Unlike Unity, which runs FixedUpdate zero or more times per frame on its own fixed
            // timestep, this loop calls it exactly once per frame.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.enabled && !c.destroyed)
                        Call(c.EngineUpdate);
                }
            }
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            GUI.BeginFrame();
            // Unity calls OnGUI several times per frame, once for each GUI event such as layout
            // and repaint; here it is called once.
            Broadcast("OnGUI");
            RunDestroys();
            if (pendingScene != null)
            {
                Action load = pendingScene;
                pendingScene = null;
                Call(load);
            }
            Input.EndFrame();
        }

        /// <summary>Runs frames until that much game time has passed; while the app is paused no frame
        /// runs and only the real-time clock moves on.</summary>
        public static void Run(float seconds)
        {
            if (paused)
            {
                Time.realtimeSinceStartup += seconds;
                return;
            }
            float end = Time.time + seconds;
            while (Time.time < end - 0.0001f)
                Frame();
        }

        /// <summary>Sets the player's folders (Application.dataPath and persistentDataPath).</summary>
        public static void SetFolders(string dataPath, string persistentDataPath)
        {
            Application.data = dataPath;
            if (Application.persistent != persistentDataPath)
                PlayerPrefs.Reload();
            Application.persistent = persistentDataPath;
        }

        /// <summary>The key is held during the next frame.</summary>
        public static void HoldKey(KeyCode key)
        {
            Input.keys.Add(key);
        }

        /// <summary>The left mouse button is held at that screen point during the next frame; a
        /// frame without this call releases it.</summary>
        public static void HoldMouse(Vector3 position)
        {
            Input.mouse = true;
            Input.mousePosition = position;
        }

        /// <summary>Fingers are moving on the screen at these points during the next frame.</summary>
        public static void HoldTouches(params Vector2[] positions)
        {
            Input.touches = Array.ConvertAll(positions, p => new Touch { position = p, phase = TouchPhase.Moved });
        }

        /// <summary>The host leaves or comes back to the app: OnApplicationPause on every script.</summary>
        public static void Pause(bool pause)
        {
            paused = pause;
            Broadcast("OnApplicationPause", pause);
        }

        /// <summary>The app ends: OnApplicationQuit on every script, PlayerPrefs are written.</summary>
        public static void Quit()
        {
            Broadcast("OnApplicationQuit");
            PlayerPrefs.Save();
        }

        internal static void Call(Action a)
        {
            try
            {
                a();
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            MethodInfo m;
            if (methods.TryGetValue(key, out m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod)
                    {
                        m = mi;
                        break;
                    }
                }
            }
            methods[key] = m;
            return m;
        }

        internal static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = FindMethod(mb.GetType(), message);
            if (m == null)
                return;
            object[] a = m.GetParameters().Length == 0 ? null : args;
            Call(() => m.Invoke(mb, a));
        }

        internal static void Broadcast(string message, params object[] args)
        {
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && mb.enabled && mb.awoken && !mb.destroyed && (mb.started || message.StartsWith("OnApplication") || message == "OnLevelWasLoaded"))
                        Send(mb, message, args);
                }
            }
        }

        private static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (GameObject go in AllGameObjects())
                {
                    if (!go.activeInHierarchy)
                        continue;
                    foreach (Component c in go.components.ToArray())
                    {
                        MonoBehaviour mb = c as MonoBehaviour;
                        if (mb != null && mb.enabled && mb.awoken && !mb.started && !mb.destroyed)
                        {
                            mb.started = true;
                            any = true;
                            Send(mb, "Start");
                        }
                    }
                }
            }
        }

        // ---- the scene's objects ----

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
                roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        /// <summary>Every live object of the scene, roots first, depth first.</summary>
        public static List<GameObject> AllGameObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in roots.ToArray())
                AddTree(go.transform, list);
            return list;
        }

        private static void AddTree(Transform t, List<GameObject> list)
        {
            if (t.gameObject.destroyed)
                return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray())
                AddTree(c, list);
        }

        internal static List<Object> FindObjects(Type type)
        {
            List<Object> list = new List<Object>();
            foreach (GameObject go in AllGameObjects())
            {
                if (!go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    list.Add(go);
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c) && !c.destroyed)
                        list.Add(c);
                }
            }
            return list;
        }

        internal static GameObject NewPlaceholder(string name, bool asAsset)
        {
            return new GameObject(name, asAsset, true);
        }

        // ---- messages on activation ----

        internal static void ComponentAdded(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && c.owner.activeInHierarchy)
                Wake(mb);
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
            if (mb.enabled && !mb.enableCalled && !mb.destroyed && mb.owner.activeInHierarchy)
            {
                mb.enableCalled = true;
                Send(mb, "OnEnable");
            }
        }

        private static void Sleep(MonoBehaviour mb)
        {
            if (mb.enableCalled)
            {
                mb.enableCalled = false;
                Send(mb, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || !b.owner.activeInHierarchy)
                return;
            if (b.enabled)
                Wake(mb);
            else
                Sleep(mb);
        }

        internal static void ActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive)
                return;
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            go.Collect(list, true, true);
            foreach (MonoBehaviour mb in list)
            {
                if (!mb.owner.activeInHierarchy == now)
                    continue;
                if (now)
                    Wake(mb);
                else
                {
                    Sleep(mb);
                    StopCoroutines(mb, null);
                }
            }
        }

        // ---- destroying ----

        internal static void ScheduleDestroy(Object obj, float time)
        {
            destroys.Add(new KeyValuePair<Object, float>(obj, time));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, float> d in destroys.ToArray())
            {
                if (d.Value > Time.time)
                    continue;
                destroys.Remove(d);
                if (Object.IsAlive(d.Key))
                    DestroyNow(d.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            Component c = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                    DestroyNow(child.gameObject);
                foreach (Component comp in go.components.ToArray())
                    DestroyComponent(comp);
                go.transform.DetachForDestroy();
                roots.Remove(go);
                go.destroyed = true;
            }
            else if (c is Transform)
            {
                // Unity refuses to destroy a Transform and logs an error; this stub destroys the
                // whole GameObject instead.
                DestroyNow(c.gameObject);
            }
            else if (c != null)
            {
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else
            {
                obj.destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null && mb.awoken)
            {
                Sleep(mb);
                StopCoroutines(mb, null);
                CancelInvoke(mb, null);
                Send(mb, "OnDestroy");
            }
            c.destroyed = true;
        }

        // ---- scenes ----

        internal static void LoadScene(int index, bool additive, AsyncOperation op)
        {
            Action load = null;
            load = () =>
            {
                // An async load waits, loaded, until allowSceneActivation is set.
                if (op != null && !op.allowSceneActivation)
                {
                    op.held = true;
                    pendingScene = load;
                    return;
                }
                if (!additive)
                {
                    foreach (GameObject go in roots.ToArray())
                    {
                        if (!go.keptOnLoad)
                            DestroyNow(go);
                    }
                    // Unlike Unity, a non-additive load brings in none of the scene's own objects:
                    // only this new tagged Main Camera joins the objects kept on load.
                    GameObject cam = new GameObject("Main Camera");
                    cam.tag = "MainCamera";
                    cam.AddComponent<Camera>();
                }
                if (op != null)
                    op.Finish();
                Broadcast("OnLevelWasLoaded", index);
            };
            pendingScene = load;
        }

        // ---- instantiation ----

        internal static Object Clone(Object original, Transform parent)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp != null)
                go = comp.gameObject;
            if (go == null)
            {
                Object copy = (Object)MemberwiseCopy(original);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(go, parent, map);
            clone.name = go.name + "(Clone)";
            foreach (Object o in map.Values)
                Remap(o, map);
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            clone.Collect(list, true, true);
            foreach (MonoBehaviour mb in list)
            {
                if (mb.owner.activeInHierarchy)
                    Wake(mb);
            }
            if (comp != null)
                return map[comp];
            return clone;
        }

        private static GameObject CopyTree(GameObject go, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(go.name, false, go.placeholder);
            if (go.transform is RectTransform && !copy.placeholder)
                copy.AddComponent(typeof(RectTransform));
            copy.activeSelfFlag = go.activeSelfFlag;
            copy.tag = go.tag;
            copy.layer = go.layer;
            map[go] = copy;
            Transform t = copy.transform;
            t.localPosition = go.transform.localPosition;
            t.localRotation = go.transform.localRotation;
            t.localScale = go.transform.localScale;
            map[go.transform] = t;
            if (parent != null)
                t.SetParent(parent, false);
            foreach (Component c in go.components)
            {
                if (c is Transform || c.destroyed)
                    continue;
                // MemberwiseClone copies fields shallowly, so lists, arrays and other
                // reference-type fields stay shared between original and clone, whereas Unity's
                // Instantiate gives the clone its own copies of serialized fields.
                Component cc = (Component)MemberwiseCopy(c);
                cc.owner = copy;
                MonoBehaviour mb = cc as MonoBehaviour;
                if (mb != null)
                {
                    mb.awoken = false;
                    mb.started = false;
                    mb.enableCalled = false;
                }
                copy.components.Add(cc);
                map[c] = cc;
            }
            foreach (Transform child in go.transform.children)
                CopyTree(child.gameObject, t, map);
            return copy;
        }

        private static object MemberwiseCopy(object o)
        {
            MethodInfo m = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
            return m.Invoke(o, null);
        }

        private static void Remap(Object o, Dictionary<Object, Object> map)
        {
            if (o is GameObject || o is Transform)
                return;
            for (Type t = o.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only fields that hold an Object directly are redirected to the copy;
                    // references inside lists or arrays still point into the original hierarchy,
                    // unlike Unity.
                    Object v = f.GetValue(o) as Object;
                    Object to;
                    if (!ReferenceEquals(v, null) && map.TryGetValue(v, out to))
                        f.SetValue(o, to);
                }
            }
        }

        // ---- coroutines and invokes ----

        internal static void StartCoroutine(Coroutine c)
        {
            coroutines.Add(c);
            c.Step();
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine c in coroutines)
            {
                if (c.owner == owner && (routine == null || c.Has(routine)))
                    c.finished = true;
            }
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.finished && c.Ready())
                    c.Step();
            }
            coroutines.RemoveAll(c => c.finished);
        }

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { target = target, method = method, time = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour target, string method)
        {
            invokes.RemoveAll(i => i.target == target && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour target, string method)
        {
            return invokes.Exists(i => i.target == target && i.method == method);
        }

        private static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e) || e.time > Time.time)
                    continue;
                if (!Object.IsAlive(e.target))
                {
                    invokes.Remove(e);
                    continue;
                }
                if (!e.target.owner.activeInHierarchy)
                    continue;
                if (e.repeat > 0f)
                    e.time += e.repeat;
                else
                    invokes.Remove(e);
                Send(e.target, e.method);
            }
        }
    }
}
