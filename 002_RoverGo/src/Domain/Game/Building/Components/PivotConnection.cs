/*
 * A bar joining two pivots that reads its end positions from them live, so it holds no coordinates
 * of its own.
 */
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// A bar between two pivots; it redraws whenever either pivot moves.
    /// </summary>
    public class PivotConnection : BuildComponent
    {
        public PivotConnection(Pivot startComponent, Pivot endComponent)
        {
            StartComponent = startComponent;
            EndComponent = endComponent;
            // Following both pivots makes moving either end raise this bar's redraw with
            // PositionIsChanged.
            FollowPositionOf(StartComponent);
            FollowPositionOf(EndComponent);
        }

        public Pivot StartComponent { get; }

        public Pivot EndComponent { get; }

        public Vector StartPosition => StartComponent.Position;

        public Vector EndPosition => EndComponent.Position;
    }
}
