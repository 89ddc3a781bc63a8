/*
 * Main menu screen contract. Its division events (selection, practise unlock, move) carry a
 * DivisionEventArgs, alongside star-shop and info requests, a remaining-time display and an
 * info-button highlight.
 */
using System;
using System.Collections.Generic;
using RoverGo.App.Shared.UI;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.MainMenu.UI
{
    public interface IMainMenuUI : IUIWithVoluntaryAds, IUIWithStarCount, IUIWithTop5MessageBox
    {
        event EventHandler<DivisionEventArgs> DivisionSelected;
        event EventHandler<DivisionEventArgs> UnlockPractiseModeRequested;
        event EventHandler<DivisionEventArgs> MoveToDivisionRequested;
        event EventHandler ShowStarShopRequested;
        event EventHandler ShowInfoRequested;
        /// <summary>
        /// The two offline setters share one signature and are told apart only by which one is
        /// called. Only the online setter also takes a DivisionChangingStatus.
        /// </summary>
        void SetStartupDataWhenOfflineWithNote(IList<Division> divisions, Player player);
        void SetStartupDataWhenOfflineWithoutNote(IList<Division> divisions, Player player);
        void SetStartupDataWhenOnline(IList<Division> divisions, Player player, DivisionChangingStatus divisionChangingStatus);
        void UpdateRemainingTime(TimeSpan remainingTime);
        void HighLightInfoButton();
    }
}
