namespace RoverGo.UI.MainMenu {
    using System;
    using RoverGo.UI.Common;
    using UnityEngine;

    /// <summary>
    /// Lets a star pop on the star counter, then tells that it has arrived.
    /// </summary>
    public class StarAnimator : MonoBehaviour {

        public float Duration = 0.5f;

        public void AddStar(Action arrived) {
            this.StartCoroutine(Utils.Anim(this.Duration,
                ratio => this.transform.localScale = Vector3.one * (1f + 0.5f * Utils.EaseInOut(1f - Math.Abs(2f * ratio - 1f))),
                arrived));
        }
    }
}
