/*
 * Counts the wheels, spring bars and rockets currently in the component repository. It writes each
 * number into its count holder, overwriting whatever the holders had tracked through their create
 * and remove calls.
 */
using System.Linq;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Repositories;

namespace RoverGo.Domain.Game.Building.CountLimits
{
    public class CountLimitInitializer
    {
        private readonly BuildComponentRepository _componentRepository;
        private readonly WheelCountHolder _wheelCountHolder;
        private readonly SpringCountHolder _springCountHolder;
        private readonly RocketCountHolder _rocketCountHolder;

        public CountLimitInitializer(BuildComponentRepository componentRepository, WheelCountHolder wheelCountHolder,
            SpringCountHolder springCountHolder, RocketCountHolder rocketCountHolder)
        {
            _componentRepository = componentRepository;
            _wheelCountHolder = wheelCountHolder;
            _springCountHolder = springCountHolder;
            _rocketCountHolder = rocketCountHolder;
        }

        public void InitializeCountsAccordingCurrentStateOfComponentRepository()
        {
            // Each Set call raises that holder's count-changed event, so listeners see the new
            // remaining counts at once; the holders subtract these numbers from the level-based
            // maxima.
            var usedWheelsCount = _componentRepository.GetAllWheels().Count();
            _wheelCountHolder.SetUsedWheelsCount(usedWheelsCount);

            // Spring bars and rockets are found by filtering all components by type, while wheels
            // come from a dedicated repository query.
            var usedSpringsCount = _componentRepository.GetAllComponents().OfType<SpringBar>().Count();
            _springCountHolder.SetUsedSpringsCount(usedSpringsCount);

            var usedRocketsCount = _componentRepository.GetAllComponents().OfType<Rocket>().Count();
            _rocketCountHolder.SetUsedRocketsCount(usedRocketsCount);
        }
    }
}
