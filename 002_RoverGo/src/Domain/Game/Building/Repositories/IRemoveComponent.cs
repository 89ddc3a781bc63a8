/*
 * Removes a single build component.
 */
using RoverGo.Domain.Game.Building.Components.BaseTypes;

namespace RoverGo.Domain.Game.Building.Repositories
{
    public interface IRemoveComponent
    {
        void RemoveComponent(BuildComponent component);
    }
}
