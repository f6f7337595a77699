// Stand-in for UnityEngine.GameObject (not the engine): a named holder of components in the scene.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _isAsset;

        public Transform transform { get; private set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host._objects.Add(this);
        }

        /// <summary>
        /// Scene objects only: assets (prefabs) are not found.
        /// </summary>
        public static GameObject Find(string name)
        {
            // Unity also accepts a path such as parent/child and skips inactive objects, but this
            // compares the whole name only.
            return Host._objects.FirstOrDefault(o => !o._isAsset && o.name == name);
        }

        public T GetComponent<T>()
        {
            return _components.OfType<T>().FirstOrDefault();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            if (!_isAsset) Host.Awaken(component);
            return component;
        }

        /// <summary>
        /// Calls the named method on every behaviour of this object, as a click (OnMouseDown) is
        /// delivered.
        /// </summary>
        public void SendMessage(string methodName)
        {
            // A method that no component has is skipped silently here, whereas Unity by default
            // logs an error.
            foreach (Component c in _components.ToList())
                Host.Send(c, methodName);
        }

        internal void Attach(Component component)
        {
            component.gameObject = this;
            _components.Add(component);
        }

        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(name);
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component c in _components.Where(c => !(c is Transform)))
            {
                Component k = c.Clone();
                copy.Attach(k);
                copies[c] = k;
            }
            foreach (Transform child in transform._children)
            {
                Transform childCopy = child.gameObject.Copy(copies).transform;
                childCopy._localPosition = child._localPosition;
                childCopy._localRotation = child._localRotation;
                childCopy.SetParent(copy.transform);
            }
            return copy;
        }
    }
}
