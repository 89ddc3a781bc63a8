/*
 * Upgrade shop item view: it takes state, remaining time, title, money and star prices, and buy
 * and skip availability, and raises buy and skip-waiting requests.
 */
using System;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Upgrades;

namespace RoverGo.App.Game.Upgrades.UIInterfaces
{
    public interface IUpgradeItemUI
    {
        event EventHandler BuyItemRequested;
        event EventHandler SkipWaitingRequested;
        void SetState(UpgradeState state);
        void SetRemainingTime(TimeSpan remainingTime);
        void SetTitle(string title);
        void SetPrice(Money price);
        void SetStarPrice(int starPrice);
        void SetCanBuyItem(bool canBuyItem);
        void SetCanSkipWaiting(bool canSkipWaiting);
        void SetToFullState();
        /// <summary>
        /// This is a method, not the IsEnabled property of IUnityUI, which this interface does not
        /// extend.
        /// </summary>
        bool IsEnabled();
        void ShowInstantUpgradeHint();
    }
}
