/*
 * Maps a suggested Vector position to a snapped one when snapping applies.
 */
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning.Dragging.Snapping
{
    public interface ISnapper
    {
        Vector ConvertToSnappedPositionIfRequired(Vector suggestedPosition);
    }
}
