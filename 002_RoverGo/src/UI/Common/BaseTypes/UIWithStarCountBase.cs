/*
 * Sets the star count label either at once or through the label's StarAnimator; both paths do
 * nothing while the label is missing or inactive in the hierarchy.
 */
namespace RoverGo.UI.Common.BaseTypes {
    using RoverGo.App.Shared.UI;
    using RoverGo.UI.MainMenu;
    using TMPro;
    using UnityEngine;

    public abstract class UIWithStarCountBase : UIWithTop5MessageBoxBase, IUIWithStarCount {

        public TextMeshProUGUI StarCountText;

        protected UIWithStarCountBase() {
        }

        public void SetStarCountWithAnimation(int newCount) {
            if (this.gameObject != null && this.StarCountText != null && this.StarCountText.gameObject.activeInHierarchy) {
                // The count is written by the callback handed to AddStar, so the label changes
                // only when the animator calls it, and the activity check runs again at that
                // point.
                this.StarCountText.GetComponent<StarAnimator>().AddStar(() => this.SetStarCountDirectly(newCount));
            }
        }

        public void SetStarCountDirectly(int newCount) {
            if (this.gameObject != null && this.StarCountText != null && this.StarCountText.gameObject.activeInHierarchy) {
                this.StarCountText.text = newCount.ToString();
            }
        }
    }
}
