/*
 * Button that tweens the colour of its target graphic and every object beneath it toward the
 * ColorBlock colour of the new state. Each object gets its own coroutine. The coroutine lerps from
 * the current Image or TextMeshProUGUI colour with ease-in-out over the block's fadeDuration.
 */
namespace RoverGo.UI.Common {
    using System.Collections;
    using TMPro;
    using UnityEngine;
    using UnityEngine.UI;

    public class IterativeButton : Button {

        public IterativeButton() {}

        /// <summary>
        /// A null target, or one of another type, ends the coroutine at once. The start colour is
        /// read when the coroutine begins, so a tween started mid-fade continues from the current
        /// colour.
        /// </summary>
        private IEnumerator AnimateButton(object target, Color color) {
            if (target != null) {
                if (target is Image) {
                    var origCol = (target as Image).color;
                    yield return Utils.Anim(this.colors.fadeDuration, (ratio) => {
                        (target as Image).color = Color.Lerp(origCol, color, Utils.EaseInOut(ratio));
                    });
                } else if (target is TextMeshProUGUI) {
                    var origCol = (target as TextMeshProUGUI).color;
                    yield return Utils.Anim(this.colors.fadeDuration, (ratio) => {
                        (target as TextMeshProUGUI).color = Color.Lerp(origCol, color, Utils.EaseInOut(ratio));
                    });
                }
            }
        }

        /// <summary>
        /// Only Pressed, Highlighted and Normal are handled, and the base method is not called, so
        /// other states leave colours as they are.
        /// </summary>
        protected override void DoStateTransition(SelectionState state, bool instant) {
            if (state == SelectionState.Pressed) {
                // Running tweens are stopped first so an older colour target cannot keep
                // overwriting the new one.
                this.StopAllCoroutines();
                // true walks the whole subtree, including the targetGraphic object itself.
                Utils.IterateChildren(this.targetGraphic.gameObject, (go) => {
                    object imgOrText = null;
                    // Image wins when an object has both components; objects with neither pass
                    // null.
                    imgOrText = go.GetComponent<Image>();
                    if (imgOrText == null) {
                        imgOrText = go.GetComponent<TextMeshProUGUI>();
                    }
                    // StartCoroutine fails on an inactive behaviour, so tweens are only started
                    // while it is active and enabled.
                    if (this.isActiveAndEnabled) {
                        this.StartCoroutine(this.AnimateButton(imgOrText, this.colors.pressedColor));
                    }
                }, true);
            }

            // Running tweens are not stopped here, so a highlight tween can run alongside one
            // still in progress.
            if (state == SelectionState.Highlighted) {
                Utils.IterateChildren(this.targetGraphic.gameObject, (go) => {
                    object imgOrText = null;
                    imgOrText = go.GetComponent<Image>();
                    if (imgOrText == null) {
                        imgOrText = go.GetComponent<TextMeshProUGUI>();
                    }
                    if (this.isActiveAndEnabled) {
                        this.StartCoroutine(this.AnimateButton(imgOrText, this.colors.highlightedColor));
                    }
                }, true);
            }

            if (state == SelectionState.Normal) {
                this.StopAllCoroutines();
                Utils.IterateChildren(this.targetGraphic.gameObject, (go) => {
                    object imgOrText = null;
                    imgOrText = go.GetComponent<Image>();
                    if (imgOrText == null) {
                        imgOrText = go.GetComponent<TextMeshProUGUI>();
                    }
                    if (this.isActiveAndEnabled) {
                        this.StartCoroutine(this.AnimateButton(imgOrText, this.colors.normalColor));
                    }
                }, true);
            }
        }
    }
}  
