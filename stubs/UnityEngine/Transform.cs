// Stand-in for Unity's Transform: position and parent/children, with no rotation or scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// localPosition is internal here; in Unity it is public.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Vector3 localPosition;
        [NonSerialized] private Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Keeps the world position; moving under an inactive parent deactivates, and the reverse
        /// activates.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool wasActive = gameObject.activeInHierarchy;
            Attach(newParent);
            position = world;
            Engine.ActiveChanged(gameObject, wasActive);
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        /// <summary>
        /// An index out of range throws ArgumentOutOfRangeException here, where Unity throws
        /// UnityException.
        /// </summary>
        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void Translate(Vector3 translation)
        {
            position += translation;
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }
    }
}
