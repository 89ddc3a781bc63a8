/*
 * Takes a position and an angle and can be discarded. It raises events carrying the position or
 * rotation the actual component should take.
 */
using System;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Positioning.Dragging.Pioneers
{
    public interface IDraggingPioneer
    {
        event EventHandler<PositionEventArgs> ActualComponentShouldMove;
        event EventHandler<RotationEventArgs> ActualComponentShouldRotate;

        void SetPosition(Vector position);
        void SetAngle(float angle);
        void Discard();
    }
}
