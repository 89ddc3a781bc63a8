/*
 * Reusable dialog. Each Show method puts the message in Text, activates the box, hides the badge
 * and stores the OK and optional Cancel callbacks; the badge variants then turn the badge back on.
 * Listeners added in Awake hide the box and then run the stored callback for the pressed button.
 * The rate variant also swaps both button sprites and remembers the originals so
 * ResetDefaultButtons can restore them.
 */
namespace RoverGo.UI.Common {
    using System;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class MessageBox : MonoBehaviour {
        public TextMeshProUGUI Text;
        public TextMeshProUGUI CancelText;
        public TextMeshProUGUI OKText;

        public Image AdvanceBadgeImage;

        public Button OkButton;
        public Button CancelButton;

        /// <summary>
        /// Original sprites, captured the first time the rate box replaces them and kept for
        /// ResetDefaultButtons.
        /// </summary>
        private Sprite _okButtonSprite;
        private Sprite _cancelButtonSprite;

        private Action _okButtonAction;
        private Action _cancelButtonAction;

        public void ShowRateMessageBox(string message, Action rateAction, Action cancelAction) {
            this.ShowMessageBox(message);
            this.CancelButton.gameObject.SetActive(true);
            this.SetAdvanceBadgeActive(true);
            // The badge object is shown but its own image is turned off, leaving only its children
            // visible.
            this.AdvanceBadgeImage.enabled = false;
            // Recursive, so every nested object under the badge is activated.
            Utils.IterateChildren(this.AdvanceBadgeImage.gameObject, star => {
                star.SetActive(true);
            }, true);

            // Captured only once, so repeated rate boxes never store the rate sprite as the
            // original.
            if (_okButtonSprite == null) {
                _okButtonSprite = this.OkButton.GetComponent<Image>().sprite;
            }
            this.OkButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Rate/rate_button");

            if (_cancelButtonSprite == null) {
                _cancelButtonSprite = this.CancelButton.GetComponent<Image>().sprite;
            }
            this.CancelButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("Prefabs/Rate/no_button");

            this._okButtonAction = rateAction;
            this._cancelButtonAction = cancelAction;
        }

        /// <summary>
        /// No other Show method restores the sprites, so callers must call this after a rate box
        /// before showing a plain one.
        /// </summary>
        public void ResetDefaultButtons() {
            if (_okButtonSprite != null) {
                this.OkButton.GetComponent<Image>().sprite = _okButtonSprite;
            }

            if (_cancelButtonSprite != null) {
                this.CancelButton.GetComponent<Image>().sprite = _cancelButtonSprite;
            }
        }

        public void ShowConfirmationMessageWithOkCancelButtonsAndBadge(string message, Action okAction, Action cancelAction = null) {
            this.ShowConfirmationMessageWithOkCancelButtons(message, okAction, cancelAction);
            this.SetAdvanceBadgeActive(true);
        }

        public void ShowConfirmationMessageWithOkCancelButtons(string message, Action okAction, Action cancelAction = null) {
            this.ShowMessageBox(message);
            this.CancelButton.gameObject.SetActive(true);
            // Both callbacks are replaced, so a cancel action left from an earlier box never runs.
            this._okButtonAction = okAction;
            this._cancelButtonAction = cancelAction;
        }

        public void ShowMessageWithOkButtonAndBadge(string message, Action action = null) {
            this.ShowMessageWithOkButton(message, action);
            this.SetAdvanceBadgeActive(true);
        }

        public void ShowMessageWithOkButton(string message, Action action = null) {
            this.ShowMessageBox(message);
            this.CancelButton.gameObject.SetActive(false);
            // Only the OK callback is replaced; the Cancel button is hidden, so the old cancel
            // callback cannot be reached.
            this._okButtonAction = action;
        }

        private void ShowMessageBox(string message) {
            this.Text.text = message;
            this.gameObject.SetActive(true);
            // The badge is reset here, so only the AndBadge variants and the rate box end with it
            // showing.
            SetAdvanceBadgeActive(false);
        }

        private void HideMessageBox() {
            this.gameObject.SetActive(false);
        }

        private void SetAdvanceBadgeActive(bool value) {
            this.AdvanceBadgeImage.gameObject.SetActive(value);
        }

        protected void Awake() {
            this.OkButton.onClick.AddListener(() => {
                // Hiding first lets the callback reopen this box with new content without it being
                // hidden right after.
                this.HideMessageBox();
                if (this._okButtonAction != null) {
                    this._okButtonAction();
                }
            });

            this.CancelButton.onClick.AddListener(() => {
                this.HideMessageBox();
                if (this._cancelButtonAction != null) {
                    this._cancelButtonAction();
                }
            });
        }
    }
}
