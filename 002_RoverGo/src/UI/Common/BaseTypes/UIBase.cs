/*
 * Unity behaviour that raises Enabled when it becomes active and Disabled when it goes inactive,
 * and reports its current state through IsEnabled.
 */
namespace RoverGo.UI.Common.BaseTypes {
    using System;
    using RoverGo.App.Shared.UI;
    using UnityEngine;

    /// <summary>
    /// A screen that tells when it is shown or hidden.
    /// </summary>
    public class UIBase : MonoBehaviour, IUnityUI {

        /// <summary>
        /// Starts with an empty handler, so raising it needs no null check.
        /// </summary>
        public event EventHandler Enabled = delegate { };

        public event EventHandler Disabled = delegate { };

        public bool IsEnabled {
            get { return this.isActiveAndEnabled; }
        }

        protected virtual void OnEnable() {
            this.Enabled(this, EventArgs.Empty);
        }

        protected virtual void OnDisable() {
            this.Disabled(this, EventArgs.Empty);
        }
    }
}
