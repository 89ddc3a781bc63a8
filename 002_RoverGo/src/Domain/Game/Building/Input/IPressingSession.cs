/*
 * One press gesture: initial, current and total-movement positions as Vector, PositionChanged and
 * Released events, and a way to release it manually.
 */
using System;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Input
{
    public interface IPressingSession
    {
        event EventHandler<PositionEventArgs> PositionChanged;
        event EventHandler Released;

        void ReleaseManually();

        Vector CurrentPosition { get; }
        Vector InitialPosition { get; }
        Vector TotalMovement { get; }
    }
}
