// Stand-in for UnityEngine.Transform: position, rotation, scale and the parent/child links.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Transform()
        {
        }

        private Vector3 localPos;

        // The position follows the parent's (the parent's rotation and scale are not applied).
        public Vector3 position
        {
            get => parentTransform != null ? parentTransform.position + localPos : localPos;
            set => localPos = parentTransform != null ? value - parentTransform.position : value;
        }

        /// <summary>
        /// Not tied to the parent here; in Unity a child's world rotation includes its parent's.
        /// </summary>
        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform parent)
        {
            bool was = gameObject.activeInHierarchy;
            Vector3 p = position;
            Attach(parent);
            position = p;
            if (was != gameObject.activeInHierarchy) gameObject.ActiveChanged();
        }

        internal void Attach(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        internal void Detach() => Attach(null);

        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            rotation = relativeTo == Space.Self ? rotation * turn : turn * rotation;
        }
    }
}
