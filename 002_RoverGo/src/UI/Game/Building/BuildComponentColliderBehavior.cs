/*
 * Turns 2D trigger enter and exit contacts into TriggerEnter and TriggerExit events, but only
 * while IsActive is true and a handler is attached. Each event carries this object and the other
 * collider's object, and both are first passed through ParentObject ParentCount times.
 */
using System;
using RoverGo.App.Game.Building.Collisions;
using RoverGo.App.Game.Building.ComponentDetection;
using RoverGo.App.Shared.Extensions;
using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    public class BuildComponentColliderBehavior : MonoBehaviour, IBuildComponentColliderBehavior
    {
        public event EventHandler<BuildComponentCollisionChangedEventArgs> TriggerEnter;
        public event EventHandler<BuildComponentCollisionChangedEventArgs> TriggerExit;

        /// <summary>
        /// Number of ParentObject steps applied to both sides of a contact. With 0 the colliding
        /// objects themselves are reported.
        /// </summary>
        public int ParentCount = 1;
        private bool _isActive = true;

        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        protected void OnTriggerEnter2D(Collider2D other)
        {
            if (IsActive && TriggerEnter != null)
            {
                TriggerEnter(this, GetCollisionChangedEventArgs(other));
            }
        }

        protected void OnTriggerExit2D(Collider2D other)
        {
            if (IsActive && TriggerExit != null)
            {
                TriggerExit(this, GetCollisionChangedEventArgs(other));
            }
        }

        private BuildComponentCollisionChangedEventArgs GetCollisionChangedEventArgs(Collider2D other)
        {
            var thisObject = gameObject;
            var otherObject = other.gameObject;

            // Both objects are stepped in the same loop, so they always end up the same number of
            // steps from their colliders.
            for (var depth = 0; depth < ParentCount; depth++)
            {
                thisObject = thisObject.ParentObject();
                otherObject = otherObject.ParentObject();
            }

            return new BuildComponentCollisionChangedEventArgs(thisObject, otherObject);
        }
    }
}
