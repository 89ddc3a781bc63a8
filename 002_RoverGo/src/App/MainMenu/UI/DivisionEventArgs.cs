using System;

namespace RoverGo.App.MainMenu.UI
{
    /// <summary>
    /// Event data of the contract that names it; empty, as nothing here raises the event.
    /// </summary>
    public class DivisionEventArgs : EventArgs
    {
    }
}
