// Stand-in for the Unity engine, not Unity's own code: Transform, with a parent's position,
// rotation and scale applied to its children.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale => _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale);

        public Vector3 position
        {
            get => _parent == null ? localPosition : _parent.rotation * Vector3.Scale(_parent.lossyScale, localPosition) + _parent.position;
            set => localPosition = _parent == null ? value : Vector3.Scale(Inverse(_parent.lossyScale), Quaternion.Inverse(_parent.rotation) * (value - _parent.position));
        }

        public Quaternion rotation
        {
            get => _parent == null ? localRotation : _parent.rotation * localRotation;
            set => localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value;
        }

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;

        /// <summary>Setting keeps the world position and rotation, as Unity does.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                // Unlike Unity, nothing here stops a transform from being made its own parent or a
                // child of its own descendant.
                if (_parent == value) return;
                bool before = gameObject.activeInHierarchy;
                Vector3 p = position;
                Quaternion r = rotation;
                _parent?.children.Remove(this);
                _parent = value;
                _parent?.children.Add(this);
                position = p;
                rotation = r;
                if (before != gameObject.activeInHierarchy) Engine.ActivationChanged(gameObject);
            }
        }

        public int childCount => children.Count;

        /// <summary>
        /// An index out of range throws the list's ArgumentOutOfRangeException, where Unity throws
        /// its own out-of-bounds exception.
        /// </summary>
        public Transform GetChild(int index) => children[index];

        public void LookAt(Transform target)
        {
            rotation = Quaternion.LookRotation(target.position - position);
        }

        static Vector3 Inverse(Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
    }
}
