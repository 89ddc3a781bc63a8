using System;
using RoverGo.App.Game.Building.Collisions;

namespace RoverGo.App.Game.Building.ComponentDetection
{
    /// <summary>
    /// Reports when a part's collider starts or stops touching another part's.
    /// </summary>
    public interface IBuildComponentColliderBehavior
    {
        event EventHandler<BuildComponentCollisionChangedEventArgs> TriggerEnter;
        event EventHandler<BuildComponentCollisionChangedEventArgs> TriggerExit;

        bool IsActive { get; set; }
    }
}
