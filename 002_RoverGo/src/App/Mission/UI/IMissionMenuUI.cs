/*
 * Mission menu screen contract: money and a division id are pushed in, and it can show a loading
 * spinner or close. Back and star-shop navigation come out as events.
 */
using System;
using RoverGo.App.Shared.UI;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.Mission.UI
{
    public interface IMissionMenuUI : IUIWithVoluntaryAds, IUIWithStarCount, IUIWithTop5MessageBox
    {
        event EventHandler NavigateBackRequested;
        event EventHandler ShowStarShopRequested;
        void SetMoney(Money money);
        void SetDivisionId(int divisionId);
        void ShowLoadingSpinner();
        void CloseUI();
    }
}
