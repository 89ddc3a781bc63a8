/*
 * Hit-tests build positions against each part's shape, using fixed sizes in build units. The shape
 * of each part is read live from its pivots, bar or position. GetComponentsInPosition keeps the
 * visible parts that are hit and sorts them by the stacking order, so the first one is the part
 * drawn on top.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning
{
    /// <summary>
    /// Finds the visible parts at a build position by their size. Pivots lie on top, then
    /// rockets, wheels, bars and the body.
    /// </summary>
    public class ComponentsInPositionSolver : IComponentsInPositionSolver
    {
        /// <summary>
        /// Pivots and rockets are circles of the same size. A wheel is a larger circle on its
        /// pivot, so a press on a pivot that carries a wheel hits both.
        /// </summary>
        public const double PivotRadius = 0.03;
        public const double RocketRadius = 0.03;
        public const double WheelRadius = 0.05;
        public const double BarHalfWidth = 0.015;
        public const double MarvinHalfWidth = 0.1;
        public const double MarvinHalfHeight = 0.05;

        /// <summary>
        /// Ranks use IsInstanceOfType, so MarvinPivot ranks as a Pivot and SteelBar and SpringBar
        /// as bars.
        /// </summary>
        private static readonly Type[] OrderFromTop = {typeof(Pivot), typeof(Rocket), typeof(Wheel), typeof(PivotConnection), typeof(Marvin)};

        private readonly BuildComponentRepository _buildComponentRepository;

        public ComponentsInPositionSolver(BuildComponentRepository buildComponentRepository)
        {
            _buildComponentRepository = buildComponentRepository;
        }

        public bool ComponentIsInPosition(BuildComponent component, Vector position)
        {
            switch (component)
            {
                case Pivot pivot:
                    return (pivot.Position - position).Length <= PivotRadius;
                case Rocket rocket:
                    return (rocket.Position - position).Length <= RocketRadius;
                case Wheel wheel:
                    // The wheel is centred on its attached pivot, not on a position of its own.
                    return (wheel.AttachedPivot.Position - position).Length <= WheelRadius;
                case PivotConnection bar:
                    // The phase is clamped, so past the ends the distance is taken to the nearer
                    // end, giving rounded ends. Example: a bar from (0, 0) to (1, 0) and a press
                    // at (0.5, 0.01) give distance 0.01, which is a hit.
                    var nearest = Vector.Lerp(bar.StartPosition, bar.EndPosition, BuildComponentRepository.GetRocketPositionPhase(bar, position));
                    return (nearest - position).Length <= BarHalfWidth;
                case Marvin marvin:
                    var offset = position - marvin.Position;
                    // A box 0.2 wide and 0.1 high around the body's position, with its border
                    // included.
                    return Math.Abs(offset.X) <= MarvinHalfWidth && Math.Abs(offset.Y) <= MarvinHalfHeight;
                default:
                    return false;
            }
        }

        public IList<BuildComponent> GetComponentsInPosition(Vector position)
        {
            // Hidden parts are skipped. OrderBy is stable, so parts of equal rank keep the
            // repository's order.
            return _buildComponentRepository.GetAllComponents()
                .Where(c => c.IsVisible && ComponentIsInPosition(c, position))
                .OrderBy(c => Array.FindIndex(OrderFromTop, t => t.IsInstanceOfType(c)))
                .ToList();
        }

        public BuildComponent GetOutermostComponentInPosition(Vector position)
        {
            // Null when no visible part is at the position.
            return GetComponentsInPosition(position).FirstOrDefault();
        }
    }
}
