/*
 * Answers whether a rocket may attach to a steel bar at a given float phase.
 */
using RoverGo.Domain.Game.Building.Components;

namespace RoverGo.Domain.Game.Building.Creating.Rockets
{
    public interface INewRocketPositionValidator
    {
        bool RocketCanBeAttachedToBar(Rocket rocket, SteelBar bar, float phase);
    }
}
