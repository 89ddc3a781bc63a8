/*
 * Rounds a suggested position to the nearest grid point while the grid is enabled, and returns it
 * unchanged otherwise.
 */
using System;
using RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping.Grid;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping
{
    /// <summary>
    /// Snaps to the grid's nearest point while the grid is on.
    /// </summary>
    public class GridSnapper : ISnapper
    {
        private readonly IBuildingGrid _grid;

        public GridSnapper(IBuildingGrid grid)
        {
            _grid = grid;
        }

        public Vector ConvertToSnappedPositionIfRequired(Vector suggestedPosition)
        {
            if (!_grid.IsEnabled)
            {
                return suggestedPosition;
            }
            // Example: with Width 20, x 0.337 gives Round(6.74) = 7, so 0.35. Math.Round sends
            // exact halves to the even number.
            return new Vector(Math.Round(suggestedPosition.X * _grid.Width) / _grid.Width,
                Math.Round(suggestedPosition.Y * _grid.Height) / _grid.Height);
        }
    }
}
