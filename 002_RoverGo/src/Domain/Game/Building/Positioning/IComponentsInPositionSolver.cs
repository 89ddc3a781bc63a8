/*
 * Hit-testing queries by Vector position: whether a given component is there, every component
 * there, and a single outermost one.
 */
using System.Collections.Generic;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning
{
    public interface IComponentsInPositionSolver
    {
        bool ComponentIsInPosition(BuildComponent component, Vector position);
        IList<BuildComponent> GetComponentsInPosition(Vector position);
        BuildComponent GetOutermostComponentInPosition(Vector position);
    }
}
