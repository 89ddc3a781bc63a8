using System;
using UnityEngine;

namespace RoverGo.App.Game.Building.Collisions
{
    /// <summary>
    /// The objects of the two parts whose colliders started or stopped touching.
    /// </summary>
    public class BuildComponentCollisionChangedEventArgs : EventArgs
    {
        public BuildComponentCollisionChangedEventArgs(GameObject thisObject, GameObject otherObject)
        {
            ThisObject = thisObject;
            OtherObject = otherObject;
        }

        public GameObject ThisObject { get; }

        public GameObject OtherObject { get; }
    }
}
