/*
 * Relays building-menu button presses to listeners as request events. There is one event per
 * destination (main menu, mission menu, shop, gallery, division info) and one for resetting the
 * build. Every event starts with an empty delegate, so raising it with no subscribers does nothing
 * instead of throwing.
 */
using System;
using RoverGo.App.Game.Building.UI;
using RoverGo.UI.Common;
using RoverGo.UI.Common.BaseTypes;
using UnityEngine;

namespace RoverGo.UI.Game.Building
{
    public class BuildingMenuUI : UIBase, IBuildingMenuUI
    {
        public AudioClip MainMenuButtonTapSound;
        public AudioSource AudioSource;

        public event EventHandler ShowMainMenuRequested = delegate { };
        public event EventHandler ShowMissionMenuRequested = delegate { };
        public event EventHandler ShowRoverShopRequested = delegate { };
        public event EventHandler ShowRoverGalleryRequested = delegate { };
        public event EventHandler ResetBuildRequested = delegate { };

        public event EventHandler ShowDivisionInfoRequested = delegate { };

        public UnityEngine.UI.Button DivisionInfoButton;

        /// <summary>
        /// Write-only. It changes whether the division info button accepts taps without hiding it.
        /// </summary>
        public bool DivisionInfoButtonIsEnabled
        {
            set { DivisionInfoButton.interactable = value; }
        }

        public void ResetBuild()
        {
            ResetBuildRequested(this, EventArgs.Empty);
        }

        public void ShowMainMenu()
        {
            // The tap clip plays on a PreserveBetweenScenesAudioSource found in the scene, if
            // there is one, before the request is raised. Without one, the request still goes out,
            // only silently.
            var preservedAudioSource =
                FindObjectOfType<PreserveBetweenScenesAudioSource>();
            if (preservedAudioSource != null)
                preservedAudioSource.PlayOneShot(MainMenuButtonTapSound);

            ShowMainMenuRequested(this, EventArgs.Empty);
        }

        public void ShowMissionMenu()
        {
            ShowMissionMenuRequested(this, EventArgs.Empty);
        }

        public void ShowShop()
        {
            ShowRoverShopRequested(this, EventArgs.Empty);
        }

        public void ShowDivisionInfo()
        {
            ShowDivisionInfoRequested(this, EventArgs.Empty);
        }

        public void ShowMissionInfo()
        {
            Debug.Log("Mission Info");
        }

        public void ShowRoverGallery()
        {
            ShowRoverGalleryRequested(this, EventArgs.Empty);
        }
    }
}
