// Stand-in for the Unity engine (UnityEngine), which is not rebuilt here: objects, components, the
// life cycle, the frame loop and scene loading, with only the members the game's scripts call and
// the few the host (example/) needs to drive it, each doing the plain real thing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        static bool Missing(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static implicit operator bool(Object o) => !Missing(o);
        public static bool operator ==(Object a, Object b) => Missing(a) ? Missing(b) : !Missing(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();

        public static Object Instantiate(Object original)
        {
            // Only a GameObject can be copied here: any other Object, a component included, throws
            // at this cast, unlike Unity, which also clones components.
            var t = ((GameObject)original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>Copies a GameObject with its children and components into the scene; references
        /// inside the copied tree point at the copies.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = Copy((GameObject)original, null, map);
            copy.name = original.name + "(Clone)";
            // Every non-readonly instance field, private ones included, is copied with its
            // references remapped into the copy. Unity instead copies only serialised fields and
            // leaves the rest at their initial values.
            foreach (var pair in map)
                if (pair.Key is Component from && !(from is Transform))
                    for (var type = from.GetType(); type != typeof(Component); type = type.BaseType)
                        if (type != typeof(MonoBehaviour))
                            foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(f => !f.IsInitOnly))
                                f.SetValue(pair.Value, Remap(f.GetValue(from), map));
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var c in map.Values.OfType<Component>()) Engine.Refresh(c);
            return copy;
        }

        static GameObject Copy(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var c = new GameObject(g.name) { tag = g.tag, active = g.active };
            map[g] = c;
            map[g.transform] = c.transform;
            c.transform.Attach(parent);
            c.transform.localPosition = g.transform.localPosition;
            c.transform.localRotation = g.transform.localRotation;
            foreach (var k in g.components.Where(k => !(k is Transform)))
                map[k] = c.Attach((Component)Activator.CreateInstance(k.GetType()));
            foreach (var child in g.transform.children) Copy(child.gameObject, c.transform, map);
            return c;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out var m) ? m : o;
            if (!(value is Object[] items)) return value;
            var copy = (Object[])items.Clone();
            for (int i = 0; i < copy.Length; i++) copy[i] = (Object)Remap(copy[i], map);
            return copy;
        }

        /// <summary>
        /// Destruction happens at once in this stub: the object leaves Engine.objects and its
        /// components leave their lists immediately. Unity instead destroys at the end of the
        /// current frame.
        /// </summary>
        public static void Destroy(Object o)
        {
            if (o is GameObject g)
            {
                foreach (var child in g.transform.children.ToList()) Destroy(child.gameObject);
                g.destroyed = true;
                foreach (var c in g.components.ToList()) Destroy(c);
                g.transform.Attach(null);
                Engine.objects.Remove(g);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                Engine.Refresh(c);
                c.gameObject.components.Remove(c);
                Engine.components.Remove(c);
            }
        }

        /// <summary>The components of type T on active objects, in creation order.</summary>
        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;
        internal bool asset;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            transform = Attach(new Transform());
            Engine.objects.Add(this);
        }

        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed &&
            (transform.parent == null ? !asset : transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            active = value;
            Engine.Refresh(this);
        }

        internal T Attach<T>(T c) where T : Component
        {
            c.go = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = Attach(new T());
            Engine.Refresh(c);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public override string name { get => go.name; set => go.name = value; }
        public string tag { get => go.tag; set => go.tag = value; }

        public T GetComponent<T>() => go.GetComponent<T>();

        /// <summary>
        /// Children are searched depth-first, inactive ones included, unlike Unity's
        /// GetComponentInChildren(), which by default skips inactive objects.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            var found = GetComponent<T>();
            foreach (var child in transform.children)
                if (found == null) found = child.GetComponentInChildren<T>();
            return found;
        }

        public T GetComponentInParent<T>()
        {
            var found = GetComponent<T>();
            return found != null || transform.parent == null ? found : transform.parent.GetComponentInParent<T>();
        }

        public void SendMessage(string method) => Send(method);
        public void SendMessage(string method, object value) => Send(method, value);

        public void SendMessageUpwards(string method, object value)
        {
            for (var t = transform; t != null; t = t.parent) t.Send(method, value);
        }

        /// <summary>Calls the method of that name, whatever its access, on every script of the object.</summary>
        void Send(string method, params object[] args)
        {
            foreach (var script in go.components.OfType<MonoBehaviour>().ToList())
            {
                var m = script.Method(method);
                // A script without the method is passed over in silence, unlike Unity's
                // SendMessage, which by default logs an error when no script on the object has the
                // method.
                if (m == null) continue;
                int needs = m.GetParameters().Length;
                if (needs > args.Length)
                    Debug.Log("Failed to call function " + method + " of class " + script.GetType().Name +
                        ": calling function " + method + " with no parameters but the function requires " + needs + ".");
                else
                    script.Call(m, needs == 0 ? null : args);
            }
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get => on;
            set { on = value; Engine.Refresh(this); }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started, awake;

        internal MethodInfo Method(string name) =>
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        internal object Call(MethodInfo m, object[] args = null)
        {
            try { return m?.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.Log("Exception in " + GetType().Name + "." + m.Name + ": " + e.InnerException); }
            return null;
        }

        internal object Message(string name) => Call(Method(name));

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void CancelInvoke(string methodName) => Engine.invokes.RemoveAll(i => i.owner == this && i.method == methodName);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine { owner = this, routine = routine };
            c.Step();
            if (!c.done) Engine.routines.Add(c);
            return c;
        }

        public Coroutine StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Message(methodName));
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal float resume;
        internal bool done;

        internal void Step()
        {
            try { done = !routine.MoveNext(); }
            catch (Exception e) { Debug.Log("Exception in coroutine of " + owner.GetType().Name + ": " + e); done = true; }
            resume = Time.time + (routine.Current is WaitForSeconds w ? w.seconds : 0);
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>
    /// Not a Unity API: the host's side of the stand-in. It registers the scenes, marks prefabs as
    /// assets and runs the frames: Start, Update, due Invokes and coroutines, then a pending load.
    /// </summary>
    public static class Engine
    {
        public static float frameTime = 0.02f;
        /// <summary>Every object of the scene and its assets, in creation order.</summary>
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<(MonoBehaviour owner, string method, float due)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static string pending;
        static bool building;

        public static void AddScene(string name, Action build) => scenes[name] = build;

        /// <summary>A prefab the scene hands to a field: it gets no calls and Find doesn't see it.</summary>
        public static GameObject MakeAsset(GameObject prefab)
        {
            prefab.asset = true;
            return prefab;
        }

        internal static void Load(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not in the build");
            pending = name;
        }

        /// <summary>Opens a scene at once, as the editor can.</summary>
        public static void Open(string name)
        {
            Load(name);
            Switch();
        }

        static void Switch()
        {
            string name = pending;
            pending = null;
            Clear();
            Application.loadedLevelName = name;
            building = true;
            try { scenes[name](); }
            finally { building = false; }
            Physics.Step();
            foreach (var c in components.ToList()) Refresh(c);
        }

        static void Clear()
        {
            foreach (var g in objects.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
            invokes.Clear();
            routines.Clear();
        }

        /// <summary>A fresh start: no scene, time at zero, no input and an empty save.</summary>
        public static void Reset()
        {
            Clear();
            pending = null;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Clear();
            Input.acceleration = Vector3.zero;
            PlayerPrefs.DeleteAll();
        }

        public static void Frame()
        {
            Time.deltaTime = frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Physics.Step();
            var scripts = components.OfType<MonoBehaviour>().ToList();
            foreach (var s in scripts)
                if (s.awake && !s.started)
                {
                    s.started = true;
                    s.Message("Start");
                }
            foreach (var s in scripts)
                if (s.awake && s.started) s.Message("Update");
            foreach (var call in invokes.Where(i => i.due <= Time.time).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(call);
                if (call.owner) call.owner.Message(call.method);
            }
            foreach (var c in routines.ToList())
            {
                if (c.owner && c.resume <= Time.time) c.Step();
                if (c.done || !c.owner) routines.Remove(c);
            }
            Input.Clear();
            if (pending != null) Switch();
        }

        /// <summary>Calls OnEnable or OnDisable where a script's active-and-enabled state changed.
        /// While a scene is being built nothing is woken: that comes once it is whole.</summary>
        internal static void Refresh(Object o)
        {
            if (building) return;
            if (o is GameObject g)
            {
                foreach (var c in g.components.ToList()) Refresh(c);
                foreach (var child in g.transform.children.ToList()) Refresh(child.gameObject);
            }
            else if (o is MonoBehaviour s)
            {
                bool now = !s.destroyed && s.enabled && s.gameObject.activeInHierarchy;
                if (now == s.awake) return;
                s.awake = now;
                // Only OnEnable and OnDisable are sent when a script wakes or sleeps. No Awake is
                // ever called in this stub, unlike Unity, which calls Awake once before a script's
                // first OnEnable.
                s.Message(now ? "OnEnable" : "OnDisable");
            }
        }
    }
}
