using RoverGo.Domain.Game.Building.Components.BaseTypes;

namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// A joint that bars connect and wheels attach to.
    /// </summary>
    public class Pivot : PositionableComponent
    {
    }
}
