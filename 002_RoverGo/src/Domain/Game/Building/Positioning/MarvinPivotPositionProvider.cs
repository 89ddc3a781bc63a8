using System.Collections.Generic;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning
{
    /// <summary>
    /// The body's four pivots, at its corners, as offsets from the body's position.
    /// </summary>
    public class MarvinPivotPositionProvider : IMarvinPivotPositionProvider
    {
        public List<Vector> GetMarvinRelativePivotPositions(Vector positionOfMarvin)
        {
            return new List<Vector>
            {
                new Vector(-0.08, -0.04),
                new Vector(0.08, -0.04),
                new Vector(-0.08, 0.04),
                new Vector(0.08, 0.04)
            };
        }
    }
}
