// Stand-in for UnityEngine.Component (not the engine): a part of a GameObject.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// This object's components first, then its children's, depth first.
        /// </summary>
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = new List<T>();
            Collect(transform, found);
            return found.ToArray();
        }

        private static void Collect<T>(Transform t, List<T> found)
        {
            foreach (Component c in t.gameObject._components)
                if (c is T match) found.Add(match);
            foreach (Transform child in t._children)
                Collect(child, found);
        }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
    }
}
