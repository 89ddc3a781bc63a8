using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Components
{
    /// <summary>
    /// Rocket attached to a steel bar at a phase along it, 0 at its start and 1 at its end; it
    /// redraws whenever the bar moves.
    /// </summary>
    public class Rocket : BuildComponent
    {
        public Rocket(SteelBar bar, float phase)
        {
            Bar = bar;
            Phase = phase;
            FollowPositionOf(Bar);
        }

        public SteelBar Bar { get; }

        public float Phase { get; }

        public Vector Position => Vector.Lerp(Bar.StartPosition, Bar.EndPosition, Phase);
    }
}
