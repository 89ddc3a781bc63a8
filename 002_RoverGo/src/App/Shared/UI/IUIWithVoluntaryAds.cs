/*
 * Adds a rewarded video ad button to star-count screens, which can be shown or hidden, with
 * request and cancel events.
 */
using System;

namespace RoverGo.App.Shared.UI
{
    public interface IUIWithVoluntaryAds : IUIWithStarCount
    {
        event EventHandler WatchRewardedVideoAdRequested;
        void ShowAdButton();
        void HideAdButton();
        event EventHandler WatchVideoCancelled;
    }
}
