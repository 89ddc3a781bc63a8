/*
 * Bare positionable wheel with no behaviour beyond its base type; BuildComponentFactory creates it
 * at a given position.
 */
using Newtonsoft.Json;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    public class TemporaryWheel : PositionableComponent
    {
        public TemporaryWheel()
        {
        }
    }
}
