/*
 * Decides whether a pivot is free for a wheel by checking the repository's wheels.
 */
using System.Linq;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Repositories;

namespace RoverGo.Domain.Game.Building.Creating.Wheels
{
    /// <summary>
    /// One wheel a pivot; the wheel being placed does not count.
    /// </summary>
    public class NewWheelPositionValidator : INewWheelPositionValidator
    {
        private readonly BuildComponentRepository _buildComponentRepository;

        public NewWheelPositionValidator(BuildComponentRepository buildComponentRepository)
        {
            _buildComponentRepository = buildComponentRepository;
        }

        public bool WheelCanBeAttachedToPivot(Wheel wheel, Pivot pivot)
        {
            // Passing null as the wheel makes every wheel count; passing the wheel being moved
            // lets it keep its own pivot.
            return !_buildComponentRepository.GetAllWheels().Any(other => other != wheel && other.AttachedPivot == pivot);
        }
    }
}
