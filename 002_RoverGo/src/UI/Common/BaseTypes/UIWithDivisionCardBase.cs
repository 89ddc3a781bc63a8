/*
 * Runs a division card that shows a player's season standing. Online mode fills the labels and
 * shows the ranking slider. When the ranking reaches the advance threshold outside the last
 * division, it calls the virtual ShowAdvanceNowMessageBoxIfRequired hook to offer advancing.
 * Offline mode hides the timing rows and the slider. When a next share time is given,
 * ShareTimeCountdown is invoked once a second to keep RemainingTimeText current. Both virtual
 * hooks are empty here; UIWithTop5MessageBoxBase overrides them.
 */
namespace RoverGo.UI.Common.BaseTypes {
    using System;
    using RoverGo.App.Shared.UI;
    using RoverGo.CoreObjects.Players;
    using RoverGo.UI.MainMenu;
    using TMPro;
    using UnityEngine;

    /// <summary>
    /// Represents the UI with a division card component.
    /// </summary>
    public class UIWithDivisionCardBase : UIBase {

        /// <summary>
        /// Label written into NextShareText in online mode, paired with the countdown shown by
        /// RemainingTimeText.
        /// </summary>
        public const string OnlineString = "Next season:";

        /// <summary>
        /// Replaces that label in offline mode, where the countdown text is hidden.
        /// </summary>
        public const string OfflineString = "Offline";

        /// <summary>
        /// Optional: online mode shows its parent row except in the first division, and offline
        /// mode hides it; a null reference is skipped.
        /// </summary>
        public TextMeshProUGUI DropTimeText;

        /// <summary>
        /// Optional: its parent row is shown online and hidden offline.
        /// </summary>
        public TextMeshProUGUI AdvanceTimeText;

        public TextMeshProUGUI NextShareText;

        public TextMeshProUGUI RemainingTimeText;

        /// <summary>
        /// Optional: shown only while the player's ranking qualifies to advance.
        /// </summary>
        public TextMeshProUGUI ShareHintText;

        /// <summary>
        /// Percentage slider.
        /// </summary>
        public PercentageSlider PercentageSlider;

        /// <summary>
        /// Target time of the share countdown; it stays null until online mode receives a value,
        /// and while it is null the countdown writes nothing.
        /// </summary>
        private DateTime? _nextShareTime;

        public UIWithDivisionCardBase() {
        }

        /// <summary>
        /// Gets or sets a value indicating whether the player is connected to the server.
        /// </summary>
        public bool Online { get; set; }

        /// <summary>
        /// Write-only; each assignment goes straight to the slider, so PercentageSlider must be
        /// assigned first.
        /// </summary>
        public float CurrentRelativeRankingOfPlayer { set { this.PercentageSlider.Percentage = value; } }

        /// <summary>
        /// Shows the advance now message box if required.
        /// </summary>
        /// <param name="firstDivision">Indicates whether the current division is the first one.</param>
        /// <param name="initAction">Init action.</param>
        /// <param name="postAction">Post action.</param>
        public virtual void ShowAdvanceNowMessageBoxIfRequired(bool firstDivision, Action initAction = null, Action postAction = null) {
        }

        /// <summary>
        /// Empty hook, called from PercentageGameObjectActive with temp set to true;
        /// UIWithTop5MessageBoxBase overrides it.
        /// </summary>
        protected virtual void ShowTinyPremiumProductBuyNote(bool show = false, bool temp = false) {
        }

        public bool PlayerHasResult { set { this.PercentageSlider.PlayerHasResult = value; } }

        public bool PercentageGameObjectActive {
            set {
                this.PercentageSlider.gameObject.SetActive(value);
                // Keeps the premium buy note in step with the slider; temp marks this as a passing
                // change, so an override can keep the note's own remembered state.
                this.ShowTinyPremiumProductBuyNote(value, true);
            }
        }

        /// <summary>
        /// A ranking of 0.9 or more qualifies: 0.92 advances and 0.89 does not.
        /// </summary>
        private bool Advance(float relativeRanking, bool firstDivision) {
            return relativeRanking >= 0.9f;
        }

        public void SetDivisionCardOnlineMode(Player player, bool firstDivision, bool lastDivision, DateTime? nextShareTime = null) {
            this.Online = true;
            this.NextShareText.text = OnlineString;
            this.RemainingTimeText.gameObject.SetActive(true);

            if (this.DropTimeText != null) {
                this.DropTimeText.transform.parent.gameObject.SetActive(!firstDivision);
            }

            if (this.AdvanceTimeText != null) {
                this.AdvanceTimeText.transform.parent.gameObject.SetActive(true);
            }

            this.PercentageGameObjectActive = true;

            // Players with no best drive count as ranking 0, so they never reach the advance
            // threshold.
            var relativeRanking = player.BestDrive != null ? (float)player.RelativeRanking : 0f;
            this.CurrentRelativeRankingOfPlayer = relativeRanking;

            if (player.BestDrive == null) {
                this.PlayerHasResult = false;
            }

            var advance = this.Advance(relativeRanking, firstDivision);
            if (this.ShareHintText != null) {
                this.ShareHintText.gameObject.SetActive(advance);
            }

            // The offer is skipped in the last division even when the ranking qualifies.
            if (advance && !lastDivision) {
                this.ShowAdvanceNowMessageBoxIfRequired(firstDivision);
            }

            if (nextShareTime != null) {
                this._nextShareTime = nextShareTime.Value;
                // Invoked by method name, so renaming ShareTimeCountdown silently stops the
                // countdown; the first tick runs at once, then one runs every second.
                this.InvokeRepeating("ShareTimeCountdown", 0, 1);
            }
        }

        /// <summary>
        /// Runs only the advance check from online mode, without touching any labels.
        /// </summary>
        public void PrepareAdvanceNowMessageBox(Player player, bool firstDivision, bool lastDivision) {
            var relativeRanking = player.BestDrive != null ? (float)player.RelativeRanking : 0f;
            if (this.Advance(relativeRanking, firstDivision) && !lastDivision) {
                this.ShowAdvanceNowMessageBoxIfRequired(firstDivision);
            }
        }

        public void SetDivisionCardOfflineMode() {
            this.Online = false;
            this.NextShareText.text = OfflineString;
            this.RemainingTimeText.gameObject.SetActive(false);

            if (this.DropTimeText != null) {
                this.DropTimeText.transform.parent.gameObject.SetActive(false);
            }

            if (this.AdvanceTimeText != null) {
                this.AdvanceTimeText.transform.parent.gameObject.SetActive(false);
            }

            this.PercentageGameObjectActive = false;
        }

        private void ShareTimeCountdown() {
            if (this._nextShareTime.HasValue) {
                var remaining = this._nextShareTime.Value - DateTime.UtcNow;
                // An expired time gives a negative span, which FormatRemainingTime shows as 0min
                // 0s.
                this.RemainingTimeText.text = Utils.FormatRemainingTime(remaining);
            }
        }
    }
}
