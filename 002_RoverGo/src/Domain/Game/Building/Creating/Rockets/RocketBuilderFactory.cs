/*
 * Builds a new RocketBuilder on each call from the same shared repository, component factory,
 * rocket counter, audio player, position validator and game object registry. Every builder
 * therefore acts on the same build state while keeping its own drag state.
 */
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Audio;
using RoverGo.App.Game.Building.Creating;

namespace RoverGo.Domain.Game.Building.Creating.Rockets
{
    public class RocketBuilderFactory
    {
        private readonly BuildComponentRepository _buildComponentRepository;
        private readonly BuildComponentFactory _componentFactory;
        private readonly RocketCountHolder _rocketCountHolder;
        private readonly IGameAudioPlayer _audioPlayer;
        private readonly INewRocketPositionValidator _newRocketPositionValidator;
        private readonly GameObjectRegistery _gameObjectRegistery;

        public RocketBuilderFactory(BuildComponentRepository buildComponentRepository,
                                    BuildComponentFactory componentFactory,
                                    RocketCountHolder rocketCountHolder,
                                    IGameAudioPlayer audioPlayer,
                                    INewRocketPositionValidator newRocketPositionValidator,
                                    GameObjectRegistery gameObjectRegistery)
        {
            _buildComponentRepository = buildComponentRepository;
            _componentFactory = componentFactory;
            _rocketCountHolder = rocketCountHolder;
            _audioPlayer = audioPlayer;
            _newRocketPositionValidator = newRocketPositionValidator;
            _gameObjectRegistery = gameObjectRegistery;
        }

        /// <summary>
        /// Nothing is cached, so two calls give two independent builders, and each builder ends
        /// only its own previous session when it starts a new rocket.
        /// </summary>
        public RocketBuilder CreateBuilder()
        {
            // Each builder starts with the default snap distance of 0.05 and no active session;
            // BarSnappingDistance can be changed on the returned instance.
            return new RocketBuilder(
                _buildComponentRepository,
                _componentFactory,
                _rocketCountHolder,
                _audioPlayer,
                _newRocketPositionValidator,
                _gameObjectRegistery
            );
        }
    }
}
