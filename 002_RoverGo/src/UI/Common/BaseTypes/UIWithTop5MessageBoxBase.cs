/*
 * Adds the premium-pass upsell to the division card. When the player qualifies to advance and a
 * price is known, it opens the Top5Box offer once per device and shows a small price note. Whether
 * the offer was shown or bought is kept in PlayerPrefs, so it survives restarts. Accepting the
 * offer raises BuyPremiumPassProductRequest for a listener to start the purchase.
 * PremiumPassProductPurchased records the purchase and hides the note.
 */
namespace RoverGo.UI.Common.BaseTypes {
    using System;
    using RoverGo.App.Shared.UI;
    using RoverGo.UI.Common;
    using TMPro;
    using UnityEngine;

    public class UIWithTop5MessageBoxBase : UIWithDivisionCardBase, IUIWithTop5MessageBox {

        /// <summary>
        /// Stored as its int value, so reordering the members changes the meaning of values already
        /// saved.
        /// </summary>
        protected enum ProductState {
            NotShowed,
            Showed,
            Purchased,
        }

        public MessageBox Top5Box;
        public TextMeshProUGUI PremiumPassProductPriceText;

        /// <summary>
        /// Show value from the last non-temp call, which caps what temp calls may show.
        /// </summary>
        private bool _oldTinyPremiumProductNoteState;

        protected ProductState PremiumProductState {
            // Defaults to NotShowed when nothing has been saved yet.
            get { return (ProductState)PlayerPrefs.GetInt("PremiumProductState", (int)ProductState.NotShowed); }
            set {
                PlayerPrefs.SetInt("PremiumProductState", (int)value);
                // Saved at once, so the state is kept even if the app quits soon after.
                PlayerPrefs.Save();
            }
        }

        public string PremiumPassProductPrice { get; set; }

        protected string Top5BoxWaitTimeText(string time = null) {
            // Without an argument the current countdown text is reused; <br> is a TextMesh Pro
            // line break.
            return string.Format("WAIT SEASON TO END<br>{0}", time ?? (RemainingTimeText != null ? RemainingTimeText.text : string.Empty));
        }

        protected override void ShowTinyPremiumProductBuyNote(bool show = true, bool temp = false) {
            if (!temp) {
                this._oldTinyPremiumProductNoteState = show;
            }

            if (this.PremiumPassProductPriceText != null) {
                // A temp call shows the note only if it is both requested and remembered: temp
                // true with remembered false stays hidden, and a temp false hides it either way.
                this.PremiumPassProductPriceText.transform.parent.gameObject.SetActive(!temp ? show : show & this._oldTinyPremiumProductNoteState);
            }
        }

        public override void ShowAdvanceNowMessageBoxIfRequired(bool firstDivision, Action initAction = null, Action postAction = null) {
            // Nothing happens without a price or after a purchase.
            if (!string.IsNullOrEmpty(this.PremiumPassProductPrice) && this.PremiumProductState != ProductState.Purchased) {
                if (this.PremiumProductState == ProductState.NotShowed) {
                    // Marked as shown before the box opens, so the offer appears only once even if
                    // the player dismisses it.
                    this.PremiumProductState = ProductState.Showed;
                    this.Top5Box.OKText.text = string.Format("ADVANCE NOW!<br>{0}", this.PremiumPassProductPrice);
                    this.Top5Box.CancelText.text = this.Top5BoxWaitTimeText();
                    if (initAction != null) {
                        initAction();
                    }

                    // OK raises the purchase request and then runs postAction; Cancel only runs
                    // postAction.
                    this.Top5Box.ShowConfirmationMessageWithOkCancelButtonsAndBadge(
                        string.Format("Congratulations, you are in top {0}%!<br>Advance to next division:", 10), 
                        () => {
                            this.BuyPremiumPassProduct();
                            
                            if (postAction != null) {
                                postAction();
                            }
                            
                        }, () => {
                            if (postAction != null) {
                                postAction();
                            }
                        });
                }

                if (this.PremiumPassProductPriceText != null) {
                    this.PremiumPassProductPriceText.text = this.PremiumPassProductPrice;
                }

                // Called with this override's default show of true and temp false, so it also sets
                // the remembered state that later temp calls depend on.
                this.ShowTinyPremiumProductBuyNote();
            }
        }

        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event EventHandler BuyPremiumPassProductRequest = (a, b) => {};

        public void BuyPremiumPassProduct() {
            this.BuyPremiumPassProductRequest(this, EventArgs.Empty);
        }

        public void PremiumPassProductPurchased() {
            this.PremiumProductState = ProductState.Purchased;
            this.ShowTinyPremiumProductBuyNote(false);
            // The spinner is shown here and is not hidden by this class.
            Utils.ShowLoadingSpinner();
        }
    }
}
