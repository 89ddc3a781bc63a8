/*
 * Rover shop screen contract: it displays money and raises back and star-shop navigation events,
 * and inherits ad, star-count and message-box members.
 */
using System;
using RoverGo.App.Shared.UI;
using RoverGo.CoreObjects.Players;

namespace RoverGo.App.Game.Upgrades.UIInterfaces
{
    public interface IRoverShopUI : IUIWithVoluntaryAds, IUIWithStarCount, IUIWithTop5MessageBox
    {
        event EventHandler NavigateBackRequested;
        event EventHandler ShowStarShopRequested;
        void SetMoney(Money money);
    }
}
