using UnityEngine;

namespace RoverGo.App.Shared.Extensions
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The object's parent, or null at the top of the hierarchy.
        /// </summary>
        public static GameObject ParentObject(this GameObject gameObject)
        {
            var parent = gameObject.transform.parent;
            return parent != null ? parent.gameObject : null;
        }
    }
}
