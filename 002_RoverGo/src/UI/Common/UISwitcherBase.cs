namespace RoverGo.UI.Common {
    using System.Linq;
    using UnityEngine;

    /// <summary>
    /// Shows some of a scene's screens and hides the others.
    /// </summary>
    public abstract class UISwitcherBase : MonoBehaviour {

        public GameObject StarShopUI;

        /// <summary>
        /// Every screen this switcher shows and hides.
        /// </summary>
        protected abstract GameObject[] GetAllUIObjects();

        protected void SwitchToUI(GameObject[] uis) {
            foreach (var ui in this.GetAllUIObjects()) {
                ui.SetActive(uis.Contains(ui));
            }
        }
    }
}
