using System;

namespace RoverGo.App.Shared.ServiceAccess
{
    /// <summary>
    /// Event data of the contract that names it; empty, as nothing here raises the event.
    /// </summary>
    public class RemoteServiceOperationFinishedArgs : EventArgs
    {
    }
}
