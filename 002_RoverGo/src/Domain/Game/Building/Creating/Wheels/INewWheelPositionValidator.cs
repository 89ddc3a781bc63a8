/*
 * Answers whether a wheel may attach to a given pivot.
 */
using RoverGo.Domain.Game.Building.Components;

namespace RoverGo.Domain.Game.Building.Creating.Wheels
{
    public interface INewWheelPositionValidator
    {
        bool WheelCanBeAttachedToPivot(Wheel wheel, Pivot pivot);
    }
}
