/*
 * Switches to the star shop UI and back again, restoring whichever UI objects were active before
 * the switch.
 */
namespace RoverGo.UI.Common {
    using System.Collections.Generic;
    using System.Linq;
    using RoverGo.App.StarShopping.UI;
    using RoverGo.UI.Common.BaseTypes;
    using UnityEngine;

    public abstract class StarShopUISwitcherBase : UISwitcherBase, IStarShopUISwitcher
    {
        private List<GameObject> _uisBeforeSwitchingStarShopUI = new List<GameObject>();

        protected StarShopUISwitcherBase()
        {
        }

        public void HideStarShopUI()
        {
            this.SwitchToUI(this._uisBeforeSwitchingStarShopUI.ToArray());
        }

        public void SwitchToStarShopUI()
        {
            // The snapshot is taken before switching and replaced on every call, so it holds only
            // what was active at the latest switch.
            this._uisBeforeSwitchingStarShopUI = this.GetAllUIObjects().Where(o => o.activeSelf).ToList();

            this.SwitchToUI(new GameObject[] { this.StarShopUI });
        }
    }
}
