using System;

namespace RoverGo.Domain.Game.Building.Input
{
    /// <summary>
    /// Event data of IDraggingPioneer's rotation; empty, as nothing here raises the event.
    /// </summary>
    public class RotationEventArgs : EventArgs
    {
    }
}
