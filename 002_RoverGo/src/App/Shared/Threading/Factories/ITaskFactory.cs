/*
 * Starts work from an Action or a Func<T>, with or without a TimeSpan timeout, and returns a
 * handle whose Finished event signals the end.
 */
using System;
using RoverGo.App.Shared.Threading.Interfaces;

namespace RoverGo.App.Shared.Threading.Factories
{
    public interface ITaskFactory
    {
        ITask StartNew(Action action);
        ITask<T> StartNew<T>(Func<T> func);
        ITask StartNew(Action action, TimeSpan timeOut);
        ITask<T> StartNew<T>(Func<T> func, TimeSpan timeOut);
    }
}
