namespace RoverGo.UI.MainMenu {
    using RoverGo.UI.Common;
    using TMPro;
    using UnityEngine;

    /// <summary>
    /// Shows the player's relative ranking on the division card. A new percentage counts as a
    /// result; telling that the player has none shows a dash instead.
    /// </summary>
    public class PercentageSlider : MonoBehaviour {

        public TextMeshProUGUI PercentageText;

        private float _percentage;

        public float Percentage {
            set {
                this._percentage = value;
                this.PercentageText.text = Utils.FormatPercentage(value);
            }
        }

        public bool PlayerHasResult {
            set { this.PercentageText.text = value ? Utils.FormatPercentage(this._percentage) : "-"; }
        }
    }
}
