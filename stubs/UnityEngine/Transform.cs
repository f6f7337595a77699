// Stand-in for UnityEngine.Transform (not the engine): position and rotation in a hierarchy.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Vector3 _localPosition;
        internal Quaternion _localRotation = Quaternion.identity;
        internal readonly List<Transform> _children = new List<Transform>();
        private Transform _parent;

        public Vector3 position
        {
            // Scale is not modelled, so unlike Unity, a parent's scale does not stretch this
            // position.
            get { return _parent == null ? _localPosition : _parent.position + _parent.rotation * _localPosition; }
            set { _localPosition = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * (value - _parent.position); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 up
        {
            get { return rotation * Vector3.up; }
        }

        /// <summary>
        /// Setting it re-parents and keeps the world position and rotation.
        /// </summary>
        public Transform parent
        {
            get { return _parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                SetParent(value);
                position = p;
                rotation = r;
            }
        }

        internal void SetParent(Transform value)
        {
            if (_parent != null) _parent._children.Remove(this);
            _parent = value;
            if (value != null) value._children.Add(this);
        }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            Vector3 forward = worldPosition - position;
            if (forward.sqrMagnitude > 0f)
                rotation = Quaternion.LookRotation(forward, worldUp.sqrMagnitude > 0f ? worldUp : Vector3.up);
        }

        /// <summary>
        /// Moves in local space: the translation is turned by the rotation.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position += rotation * translation;
        }
    }
}
