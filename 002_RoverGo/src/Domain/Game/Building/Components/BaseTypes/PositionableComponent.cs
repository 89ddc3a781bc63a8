using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components.BaseTypes
{
    /// <summary>
    /// A part that stands at a position of its own.
    /// </summary>
    public class PositionableComponent : BuildComponent
    {
        private Vector _position;

        public Vector Position
        {
            get => _position;
            set
            {
                _position = value;
                RaiseRequiresRedrawing(new ComponentRequiresRedrawEventArgs {PositionIsChanged = true});
            }
        }
    }
}
