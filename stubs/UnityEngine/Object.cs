// Stand-in for the engine's UnityEngine.Object (not the engine): names, copies, and destruction at
// the end of the frame; a destroyed object compares equal to null, as in the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool _destroyed;

        public static void Destroy(Object obj)
        {
            if (obj != null) Host._pendingDestroy.Add(obj);
        }

        /// <summary>
        /// Copies a GameObject with its children and components into the scene; references among
        /// them point at the copies. Awake and OnEnable run on the copy.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = ((GameObject)original).Copy(copies);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component c in copies.Values.OfType<Component>())
            {
                foreach (System.Reflection.FieldInfo f in Host.Fields(c.GetType()))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && copies.ContainsKey(o))
                        f.SetValue(c, copies[o]);
                    else if (value is Object[] array && array.Any(a => a != null && copies.ContainsKey(a)))
                    {
                        Array mapped = (Array)array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            if (array[i] != null && copies.ContainsKey(array[i])) mapped.SetValue(copies[array[i]], i);
                        f.SetValue(c, mapped);
                    }
                }
            }
            foreach (Component c in copies.Values.OfType<Component>().ToList())
                Host.Awaken(c);
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Host.SceneComponents().OfType<T>().FirstOrDefault();
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = (object)a == null || a._destroyed;
            bool bNull = (object)b == null || b._destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return base.Equals(other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
