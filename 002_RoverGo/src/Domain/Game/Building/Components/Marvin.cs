using System.Collections.Generic;
using System.Linq;
using RoverGo.Domain.Game.Building.Components.BaseTypes;

namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// The rover's body, which every build starts from, with its own pivots.
    /// </summary>
    public class Marvin : PositionableComponent
    {
        private readonly List<Pivot> _pivots;

        public Marvin(List<Pivot> pivots)
        {
            _pivots = pivots;
        }

        /// <summary>
        /// The body first, then its pivots.
        /// </summary>
        public List<BuildComponent> GetMarvinWithPivots()
        {
            return new List<BuildComponent> {this}.Concat(_pivots).ToList();
        }
    }
}
