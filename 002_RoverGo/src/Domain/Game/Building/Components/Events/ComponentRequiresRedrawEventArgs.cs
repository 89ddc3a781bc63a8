using System;

namespace RoverGo.Domain.Game.Building.Components.Events
{
    /// <summary>
    /// Tells what of a component must be drawn again.
    /// </summary>
    public class ComponentRequiresRedrawEventArgs : EventArgs
    {
        public bool PositionIsChanged { get; set; }

        public bool RenderingChanged { get; set; }
    }
}
