using System;
using RoverGo.App.Shared.UI;

namespace RoverGo.App.Game.Building.UI
{
    /// <summary>
    /// The building screen's top menu.
    /// </summary>
    public interface IBuildingMenuUI : IUnityUI
    {
        event EventHandler ResetBuildRequested;
    }
}
