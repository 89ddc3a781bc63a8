namespace RoverGo.UI.MainMenu {
    using RoverGo.UI.Common;
    using TMPro;
    using UnityEngine;

    /// <summary>
    /// Shows the player's relative ranking on the division card, or a dash without a result.
    /// </summary>
    public class PercentageSlider : MonoBehaviour {

        public TextMeshProUGUI PercentageText;

        private float _percentage;

        private bool _playerHasResult = true;

        public float Percentage {
            get { return this._percentage; }
            set {
                this._percentage = value;
                this.Show();
            }
        }

        public bool PlayerHasResult {
            get { return this._playerHasResult; }
            set {
                this._playerHasResult = value;
                this.Show();
            }
        }

        private void Show() {
            this.PercentageText.text = this._playerHasResult ? Utils.FormatPercentage(this._percentage) : "-";
        }
    }
}
