// Stand-in for the Unity engine: Transform, the hierarchy of the scene's objects.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Keeps only parent and child links; SetParent ignores worldPositionStays, while Unity would
    /// recompute the local position to keep the world one.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> _children = new List<Transform>();

        public Transform parent { get; private set; }

        public Vector3 position { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform GetChild(int index)
        {
            return _children[index];
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            parent?._children.Remove(this);
            parent = newParent;
            newParent?._children.Add(this);
            gameObject.RefreshActivation();
        }

        public bool IsChildOf(Transform other)
        {
            return parent != null && (parent == other || parent.IsChildOf(other));
        }

        public IEnumerator GetEnumerator()
        {
            return _children.ToList().GetEnumerator();
        }
    }
}
