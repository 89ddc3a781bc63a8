/*
 * Task handles that expose only a Finished event; ITask<T> does not extend ITask, so neither can
 * stand in for the other.
 */
using System;
using RoverGo.App.Shared.Threading.Events;

namespace RoverGo.App.Shared.Threading.Interfaces
{
    public interface ITask
    {
        event EventHandler<TaskFinishedEventArgs> Finished;
    }

    public interface ITask<T>
    {
        event EventHandler<TaskFinishedEventArgs<T>> Finished;
    }
}
