/*
 * Decides whether a rocket may sit at a given phase along a steel bar by measuring its distance to
 * the other rockets already on that bar.
 */
using System.Linq;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Repositories;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Creating.Rockets
{
    /// <summary>
    /// Keeps rockets on a bar apart; the rocket being placed does not count.
    /// </summary>
    public class NewRocketPositionValidator : INewRocketPositionValidator
    {
        /// <summary>
        /// Distance between rocket centres in build units. Example: on a bar 0.5 long, phases 0.5
        /// and 0.6 are 0.05 apart, which is refused.
        /// </summary>
        public const double MinimalDistanceBetweenRockets = 0.06;

        private readonly BuildComponentRepository _buildComponentRepository;

        public NewRocketPositionValidator(BuildComponentRepository buildComponentRepository)
        {
            _buildComponentRepository = buildComponentRepository;
        }

        public bool RocketCanBeAttachedToBar(Rocket rocket, SteelBar bar, float phase)
        {
            var position = Vector.Lerp(bar.StartPosition, bar.EndPosition, phase);
            // Only rockets on the same bar count. Passing null as the rocket makes every rocket
            // count.
            return !_buildComponentRepository.GetAllComponents().OfType<Rocket>()
                .Any(other => other != rocket && other.Bar == bar && (other.Position - position).Length < MinimalDistanceBetweenRockets);
        }
    }
}
