using System;

namespace RoverGo.App.Shared.Startup
{
    /// <summary>
    /// Event data of the contract that names it; empty, as nothing here raises the event.
    /// </summary>
    public class StartupDataLoadedEventArgs : EventArgs
    {
    }
}
