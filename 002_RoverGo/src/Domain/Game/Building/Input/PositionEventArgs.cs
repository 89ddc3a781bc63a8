using System;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Input
{
    /// <summary>
    /// Carries the new position of a press.
    /// </summary>
    public class PositionEventArgs : EventArgs
    {
        public PositionEventArgs(Vector position)
        {
            Position = position;
        }

        public Vector Position { get; }
    }
}
