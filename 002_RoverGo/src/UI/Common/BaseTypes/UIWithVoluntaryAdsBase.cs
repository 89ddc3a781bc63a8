/*
 * Controls the optional rewarded-video offer. A get-stars button fades in and opens a panel. Two
 * events tell listeners whether the player chose to watch or cancelled, and either choice closes
 * the panel.
 */
namespace RoverGo.UI.Common.BaseTypes {
    using System;
    using RoverGo.App.Shared.UI;
    using RoverGo.UI.Common;
    using UnityEngine;
    using UnityEngine.UI;

    public abstract class UIWithVoluntaryAdsBase : UIWithStarCountBase, IUIWithVoluntaryAds {

        public GameObject EarnStarPanel;
        public Button GetStarsButton;
        
        public event EventHandler WatchRewardedVideoAdRequested;
        public event EventHandler WatchVideoCancelled;

        protected UIWithVoluntaryAdsBase() { }

        public void ShowAdButton() {
            var getStarsButtonImage = this.GetStarsButton.GetComponent<Image>();
            // If the button is already visible, full opacity is restored at once instead of
            // fading.
            if (this.GetStarsButton.gameObject.activeSelf) {
                getStarsButtonImage.color = Color.white;
            } else {
                // Delayed by 0.1 s and skipped if this object is inactive before or after the
                // wait, as DelayedAction checks both.
                this.DelayedAction(0.1f, () => {
                    this.GetStarsButton.gameObject.SetActive(true);
                    if (getStarsButtonImage.color.a < 1f) {
                        // Fades up to alpha 1 from the zero that HideAdButton leaves.
                        this.FadeInColorAlpha(getStarsButtonImage);
                    }
                });
            }
        }

        public void HideAdButton() {
            this.GetStarsButton.gameObject.SetActive(false);
            var getStarsButtonImage = this.GetStarsButton.GetComponent<Image>();
            Color origColor = getStarsButtonImage.color;
            // Alpha 0 makes the next ShowAdButton fade the button in rather than pop it up.
            origColor.a = 0;
            getStarsButtonImage.color = origColor;
        }

        public void ShowVideoAdPanel() {
            this.HideAdButton();
            this.EarnStarPanel.SetActive(true);
        }

        public void CancelWatchingAd() {
            // These events have no default handler, so the null check is needed; the panel closes
            // either way.
            if (this.WatchVideoCancelled != null) {
                this.WatchVideoCancelled(this, EventArgs.Empty);
            }

            this.EarnStarPanel.SetActive(false);
        }
        
        public void WatchAd() {
            if (this.WatchRewardedVideoAdRequested != null) {
                this.WatchRewardedVideoAdRequested(this, EventArgs.Empty);
            }

            this.EarnStarPanel.SetActive(false);
        }
    }
}
