/*
 * Resets the build area to its starting state, in which Marvin with its pivots, placed at (0.5,
 * 0.5), replaces all components in the repository.
 */
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Creating.Common
{
    public class ComponentRepositoryInitializer
    {
        private readonly BuildComponentRepository _buildComponentRepository;
        private readonly BuildComponentFactory _buildComponentFactory;

        public ComponentRepositoryInitializer(BuildComponentRepository buildComponentRepository, BuildComponentFactory buildComponentFactory)
        {
            _buildComponentRepository = buildComponentRepository;
            _buildComponentFactory = buildComponentFactory;
        }

        public void ClearAndInitializeComponentRepository()
        {
            // Fixed start position; the factory adds the pivot offsets to it.
            var positionOfMarvin = new Vector(0.5, 0.5);
            var marvin = _buildComponentFactory.CreateMarvin(positionOfMarvin);
            var marvinWithPivots = marvin.GetMarvinWithPivots();
            // Any previously built parts are dropped, but this method does not update the count
            // holders; CountLimitInitializer can resynchronize them from the repository.
            _buildComponentRepository.ReplaceAllComponents(marvinWithPivots);
        }
    }
}
