/*
 * Returns pivot positions relative to a given Marvin position, as a mutable List.
 */
using System.Collections.Generic;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning
{
    public interface IMarvinPivotPositionProvider
    {
        List<Vector> GetMarvinRelativePivotPositions(Vector positionOfMarvin);
    }
}
