/*
 * Contract of the building screen: it raises an event for each tool or setting the player asks
 * for, and it is told the counts, images, money and race state to show.
 */
using System;
using RoverGo.App.Shared.UI;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.Game.Building.UI
{
    /// <summary>
    /// The building screen: it shows the counts and the player's state, and asks for the tools.
    /// </summary>
    public interface IBuildingUI : IUIWithVoluntaryAds
    {
        event EventHandler StartAddingWheelRequested;
        event EventHandler StartAddingRocketRequested;
        event EventHandler RemoveSelectedComponentRequested;
        /// <summary>
        /// The chosen material comes with the event data.
        /// </summary>
        event EventHandler<SelectedConnectionMaterialChangedEventArgs> SelectedConnectionMaterialChanged;
        event EventHandler ToggleGridRequested;
        event EventHandler EnableBuildRequested;
        event EventHandler DisableBuildRequested;

        void SetWheelCount(int count);
        void SetWheelImage(string image);
        void SetSpringCount(int count);
        void SetRocketCount(int count);
        void SetRocketImage(string image);
        void SetMoney(Money money);
        void SetRemainingRaceCount(int count);
        void SetDivisionCardOfflineMode();

        /// <summary>
        /// Write-only: the screen is told whether to show the remove button, and nothing can read
        /// the value back.
        /// </summary>
        bool RemovePartButtonIsVisible { set; }
    }
}
