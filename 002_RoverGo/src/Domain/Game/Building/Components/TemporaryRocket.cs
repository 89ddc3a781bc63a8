/*
 * Bare positionable rocket preview that follows the pointer in RocketBuilder until it snaps to a
 * bar.
 */
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    public class TemporaryRocket : PositionableComponent
    {
        public TemporaryRocket()
        {
        }
    }
}
