// The host's part of the engine stand-in (not the engine): the scene, the player loop that sends
// the lifecycle messages, coroutines, what OnGUI drew, and assets (prefabs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator steps;
            public int frame;
            public float until;
        }

        internal static readonly List<GameObject> _objects = new List<GameObject>();
        internal static readonly List<Object> _pendingDestroy = new List<Object>();
        internal static bool _inGUI;
        internal static string _pressed;
        private static readonly List<Routine> _routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _messages = new Dictionary<(Type, string), MethodInfo>();
        private static int _frame;
        private static float _time;

        /// <summary>
        /// What the last OnGUI pass drew: labels as they are, buttons as [caption].
        /// </summary>
        public static List<string> Drawn { get; } = new List<string>();

        /// <summary>
        /// A new object that is an asset (a prefab): no messages, not found by Find, until
        /// Object.Instantiate copies it into the scene. Its components are added as usual.
        /// </summary>
        public static GameObject Asset(string name)
        {
            GameObject asset = new GameObject(name);
            asset._isAsset = true;
            return asset;
        }

        /// <summary>
        /// Presses the button with that caption in the next OnGUI pass.
        /// </summary>
        public static void Press(string caption)
        {
            _pressed = caption;
        }

        /// <summary>
        /// One frame: Start where due, Update, coroutines, OnGUI, then the pending Destroys.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            _time += deltaTime;
            _frame++;
            List<MonoBehaviour> behaviours = SceneComponents().OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b._started))
            {
                b._started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
                Send(b, "Update");
            foreach (Routine r in _routines.ToList())
                if (r.owner == null || (Due(r) && !Advance(r))) _routines.Remove(r);
            Drawn.Clear();
            _inGUI = true;
            foreach (MonoBehaviour b in SceneComponents().OfType<MonoBehaviour>().ToList())
                Send(b, "OnGUI");
            _inGUI = false;
            _pressed = null;
            while (_pendingDestroy.Count > 0)
            {
                List<Object> pending = _pendingDestroy.ToList();
                _pendingDestroy.Clear();
                pending.ForEach(DestroyNow);
            }
        }

        /// <summary>
        /// Frames of deltaTime until that much game time has passed.
        /// </summary>
        public static void Run(float seconds, float deltaTime = 0.1f)
        {
            for (float t = 0f; t < seconds - 1e-4f; t += deltaTime)
                Frame(deltaTime);
        }

        /// <summary>
        /// Empties the scene, as a new start of the program: every object is destroyed, and saved
        /// settings are read again from their file.
        /// </summary>
        public static void Clear()
        {
            _objects.Where(o => o.transform.parent == null).ToList().ForEach(DestroyNow);
            _objects.Clear();
            _pendingDestroy.Clear();
            _routines.Clear();
            Drawn.Clear();
            _pressed = null;
            Application.loadedLevelName = null;
            PlayerPrefs._values = null;
        }

        internal static IEnumerable<Component> SceneComponents()
        {
            return _objects.Where(o => !o._isAsset).SelectMany(o => o._components);
        }

        internal static void Awaken(Component c)
        {
            Send(c, "Awake");
            Send(c, "OnEnable");
        }

        /// <summary>
        /// Calls a message method of that name, private ones too, if the component's class has one.
        /// </summary>
        internal static void Send(Component c, string message)
        {
            if (c._destroyed) return;
            MethodInfo method;
            if (!_messages.TryGetValue((c.GetType(), message), out method))
            {
                for (Type t = c.GetType(); method == null && t != typeof(object); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                _messages[(c.GetType(), message)] = method;
            }
            if (method != null)
                method.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        internal static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                    yield return f;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine r = new Routine { owner = owner, steps = steps };
            if (Advance(r)) _routines.Add(r);
        }

        private static bool Advance(Routine r)
        {
            if (!r.steps.MoveNext()) return false;
            r.frame = _frame;
            if (r.steps.Current is WaitForSeconds wait) r.until = _time + wait._seconds;
            return true;
        }

        private static bool Due(Routine r)
        {
            if (r.steps.Current is WaitForSeconds) return _time >= r.until - 1e-4f;
            if (r.steps.Current is WWW www) return www.isDone;
            return _frame > r.frame;
        }

        private static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform._children.ToList())
                    DestroyNow(child.gameObject);
                foreach (Component c in go._components.ToList())
                    DestroyNow(c);
                go.transform.SetParent(null);
                _objects.Remove(go);
            }
            else
            {
                Component c = (Component)obj;
                Send(c, "OnDisable");
                Send(c, "OnDestroy");
                c.gameObject._components.Remove(c);
            }
            obj._destroyed = true;
        }
    }
}
