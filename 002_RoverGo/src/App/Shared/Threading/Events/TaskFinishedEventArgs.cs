using System;

namespace RoverGo.App.Shared.Threading.Events
{
    /// <summary>
    /// Event data of the contract that names it; empty, as nothing here raises the event.
    /// </summary>
    public class TaskFinishedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// The same for a task with a result of type T.
    /// </summary>
    public class TaskFinishedEventArgs<T> : EventArgs
    {
    }
}
