/*
 * Base screen contract: enabled and disabled events plus a read-only IsEnabled flag.
 */
using System;

namespace RoverGo.App.Shared.UI
{
    public interface IUnityUI
    {
        event EventHandler Enabled;
        event EventHandler Disabled;
        bool IsEnabled { get; }
    }
}
