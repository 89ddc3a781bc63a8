/*
 * Tests BuildingUI and BuildingMenuUI of a loaded building scene by calling their members
 * directly, stepping frames where animations or coroutines must run. Each test starts from a scene
 * loaded in the constructor, so the UI begins in its default state. Several rules span members:
 * FunctionalityIsEnabled overrides each button's own flag, and zoom mode and message boxes turn
 * off the PressingSessionManager until they end. The premium pass offer and the upgrade notes
 * appear only once. Events from the UI are counted through handlers, which shows that each request
 * fires once and only when allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Examples;
using RoverGo.UI.Common;
using RoverGo.UI.Game.Building;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RoverGo.Tests.UI
{
    public class BuildingScreenTests : TempFolder
    {
        /// <summary>
        /// Loaded in the constructor on a fresh temporary folder, so each test gets its own scene.
        /// </summary>
        private readonly BuildingScene _scene;
        private readonly BuildingUI _ui;

        public BuildingScreenTests()
        {
            _scene = BuildingScene.Load(Path);
            _ui = _scene.BuildingUI;
        }

        /// <summary>
        /// A player with a best drive and the given relative ranking; 0.95 is in the top tenth and
        /// 0.89 is not.
        /// </summary>
        private static Player Ranked(double relativeRanking) => new Player {BestDrive = new Drive(), RelativeRanking = relativeRanking};

        /// <summary>
        /// The premium pass note counts as shown when the parent of its price text is active.
        /// </summary>
        private bool NoteShown => _ui.PremiumPassProductPriceText.transform.parent.gameObject.activeSelf;

        [Fact]
        public void PremiumPassIsOfferedOnceToTheTopTenthWhenItsPriceIsKnown()
        {
            var requests = 0;
            var actions = "";
            _ui.BuyPremiumPassProductRequest += (s, e) => requests++;

            // None of these three calls shows the offer. The first comes before the price is
            // known, the second ranks 0.89, and the third passes true as its last argument.
            _ui.SetDivisionCardOnlineMode(Ranked(0.95), false, false);
            _ui.PremiumPassProductPrice = "$1.99";
            _ui.SetDivisionCardOnlineMode(Ranked(0.89), false, false);
            _ui.SetDivisionCardOnlineMode(Ranked(0.95), false, true);
            Assert.False(_ui.Top5Box.gameObject.activeSelf || NoteShown);

            // The offer appears here. Clicking OK raises one purchase request and runs both
            // callbacks in order, which gives "init+post".
            _ui.ShowAdvanceNowMessageBoxIfRequired(false, () => actions += "init", () => actions += "+post");
            Assert.True(_ui.Top5Box.gameObject.activeSelf && NoteShown);
            Assert.Equal("ADVANCE NOW!<br>$1.99", _ui.Top5Box.OKText.text);
            Assert.Equal("$1.99", _ui.PremiumPassProductPriceText.text);
            _ui.Top5Box.OkButton.OnPointerClick(null);
            Assert.Equal(1, requests);
            Assert.Equal("init+post", actions);

            // Another qualifying call does not bring the box back, since the offer was already
            // made.
            _ui.SetDivisionCardOnlineMode(Ranked(0.95), false, false);
            Assert.False(_ui.Top5Box.gameObject.activeSelf);
            _ui.SetDivisionCardOfflineMode();
            Assert.False(NoteShown);
            // Offline mode hides the note. Making the percentage object active shows it again,
            // since no purchase has been made.
            _ui.PercentageGameObjectActive = true;
            Assert.True(NoteShown);

            // After the purchase, neither the box nor the note appears, and a spinner canvas
            // exists.
            _ui.PremiumPassProductPurchased();
            _ui.ShowAdvanceNowMessageBoxIfRequired(false);
            Assert.False(_ui.Top5Box.gameObject.activeSelf || NoteShown);
            Assert.NotNull(GameObject.Find("SpinnerCanvas"));
        }

        [Fact]
        public void DivisionCardCountsDownOnlineAndHidesTheSeasonOffline()
        {
            // The season ends two hours from now. After one frame slightly less time remains, so
            // the text shows 1h 59min. A new player has no best drive, so the drop time is hidden
            // and the percentage reads "-".
            _ui.SetDivisionCardOnlineMode(new Player(), true, false, DateTime.UtcNow.AddHours(2));
            _scene.Frames(1);

            Assert.Equal("Next season:", _ui.NextShareText.text);
            Assert.Equal("1h 59min", _ui.RemainingTimeText.text);
            Assert.False(_ui.DropTimeText.transform.parent.gameObject.activeSelf);
            Assert.True(_ui.AdvanceTimeText.transform.parent.gameObject.activeSelf);
            Assert.Equal("-", _ui.PercentageSlider.PercentageText.text);
            // With a best drive and a relative ranking of 0.5, the drop time shows and the slider
            // reads 50%.
            _ui.SetDivisionCardOnlineMode(Ranked(0.5), false, false);
            Assert.True(_ui.DropTimeText.transform.parent.gameObject.activeSelf);
            Assert.Equal("50%", _ui.PercentageSlider.PercentageText.text);

            // Offline mode hides the countdown, the advance time and the slider, and clears
            // Online.
            _ui.SetDivisionCardOfflineMode();

            Assert.Equal("Offline", _ui.NextShareText.text);
            Assert.False(_ui.RemainingTimeText.gameObject.activeSelf || _ui.AdvanceTimeText.transform.parent.gameObject.activeSelf);
            Assert.False(_ui.PercentageSlider.gameObject.activeSelf || _ui.Online);
        }

        [Fact]
        public void StarCountIsWrittenDirectlyOrWhenTheStarArrivesAndOnlyWhileShown()
        {
            _ui.SetStarCountDirectly(3);
            // The animated value is written only when the star arrives, so the text still reads 3
            // until the 40 frames pass.
            _ui.SetStarCountWithAnimation(4);
            Assert.Equal("3", _ui.StarCountText.text);
            _scene.Frames(40);
            Assert.Equal("4", _ui.StarCountText.text);

            // While the text object is inactive, both setters leave it unchanged, so it still
            // reads 4 after it is active again.
            _ui.StarCountText.gameObject.SetActive(false);
            _ui.SetStarCountDirectly(9);
            _ui.SetStarCountWithAnimation(9);
            _ui.StarCountText.gameObject.SetActive(true);
            _scene.Frames(40);
            Assert.Equal("4", _ui.StarCountText.text);
        }

        [Fact]
        public void AdButtonFadesInAndTheVideoPanelTellsWatchOrCancel()
        {
            var image = _ui.GetStarsButton.GetComponent<Image>();
            var events = new List<string>();
            _ui.WatchRewardedVideoAdRequested += (s, e) => events.Add("watch");
            _ui.WatchVideoCancelled += (s, e) => events.Add("cancel");

            // Hiding sets the alpha of the button image to 0.
            _ui.HideAdButton();
            Assert.Equal(0f, image.color.a);
            // The button becomes active only after some frames and then fades in: partly visible
            // after 10 frames and fully opaque 30 frames later.
            _ui.ShowAdButton();
            Assert.False(_ui.GetStarsButton.gameObject.activeSelf);
            _scene.Frames(10);
            Assert.True(_ui.GetStarsButton.gameObject.activeSelf);
            Assert.InRange(image.color.a, 0.01f, 0.99f);
            _scene.Frames(30);
            Assert.Equal(1f, image.color.a);

            // The video panel replaces the ad button. WatchAd raises the watch request, and
            // CancelWatchingAd raises the cancel event and closes the panel.
            _ui.ShowVideoAdPanel();
            Assert.True(_ui.EarnStarPanel.activeSelf && !_ui.GetStarsButton.gameObject.activeSelf);
            _ui.WatchAd();
            _ui.ShowVideoAdPanel();
            _ui.CancelWatchingAd();
            Assert.False(_ui.EarnStarPanel.activeSelf);
            Assert.Equal(new[] {"watch", "cancel"}, events);
        }

        [Fact]
        public void ButtonsFollowFunctionalityAndTheirOwnFlags()
        {
            _ui.GoButtonIsEnabled = true;
            _ui.MissionButtonIsEnabled = true;
            _ui.BuyMoreRacesButtonIsEnabled = true;
            var adding = 0;
            _ui.StartAddingWheelRequested += (s, e) => adding++;

            // With FunctionalityIsEnabled false, every listed button is non-interactable and
            // StartAddingWheel raises nothing.
            _ui.FunctionalityIsEnabled = false;
            _ui.StartAddingWheel();
            Assert.All(new Selectable[] {_ui.ZoomButton, _ui.GridButton, _ui.RemoveButton, _ui.ResetBuildButton, _ui.GoButton, _ui.PractiseButton, _ui.MissionButton, _ui.BuyMoreRacesButton},
                b => Assert.False(b.interactable));
            Assert.Equal(0, adding);
            // Turning on a button's own flag while functionality is off still leaves that button
            // non-interactable.
            _ui.GoButtonIsEnabled = true;
            _ui.BuyMoreRacesButtonIsEnabled = true;
            Assert.False(_ui.GoButton.interactable || _ui.BuyMoreRacesButton.interactable);

            // Turning functionality back on restores each button from its own flag. Go and Mission
            // were set, BuyMoreRaces has just been cleared, and Practise was never set.
            _ui.FunctionalityIsEnabled = true;
            _ui.BuyMoreRacesButtonIsEnabled = false;
            Assert.True(_ui.GoButton.interactable && _ui.MissionButton.interactable && _ui.ZoomButton.interactable);
            Assert.False(_ui.PractiseButton.interactable || _ui.BuyMoreRacesButton.interactable);
        }

        [Fact]
        public void CountersAndTheMissionButtonShowTheirValues()
        {
            // A negative wheel count is shown as 0.
            _ui.SetWheelCount(-1);
            _ui.SetRocketCount(3);
            _ui.SetMass(12);
            _ui.SetMoney(new Money(1500));
            // Zero remaining races shows the buy-more-races button; setting 3 later hides it.
            _ui.SetRemainingRaceCount(0);
            // A mission number above 0 shows "Mission 2" along with the mission menu and mission
            // info buttons. Setting 0 hides them and shows the main menu and division info buttons
            // instead.
            _ui.MissionButtonIsVisible = 2;

            Assert.Equal(new[] {"0", "3", "12kg", "$1.5K", "0"}, new[] {_ui.WheelCounter, _ui.RocketCounter, _ui.MassText, _ui.MoneyText, _ui.RemainingRacesCounter}.Select(t => t.text));
            Assert.True(_ui.BuyMoreRacesButton.gameObject.activeSelf);
            Assert.Equal("Mission 2", _ui.MissionButton.GetComponent<TMPro.TextMeshProUGUI>().text);
            Assert.Equal(new[] {true, false, true, false, true},
                new[] {_ui.MissionButton.gameObject, _ui.MainMenuButton, _ui.MissionMenuButton, _ui.DivisionInfoButton, _ui.MissionInfoButton}.Select(o => o.activeSelf));

            _ui.SetRemainingRaceCount(3);
            _ui.MissionButtonIsVisible = 0;

            Assert.False(_ui.BuyMoreRacesButton.gameObject.activeSelf || _ui.MissionButton.gameObject.activeSelf || _ui.MissionInfoButton.activeSelf);
            Assert.True(_ui.MainMenuButton.activeSelf && _ui.DivisionInfoButton.activeSelf);
        }

        [Fact]
        public void ConnectionMaterialIsChosenByNameWhileFunctionalityIsOn()
        {
            var chosen = new List<ConnectionMaterial>();
            _ui.SelectedConnectionMaterialChanged += (s, e) => chosen.Add(e.Material);

            _ui.ChangeConnectionMaterial("spring");
            // With functionality off, the steel choice is ignored. Only the spring choice raises
            // the event, sets barSelection to 1 and plays a tap sound.
            _ui.FunctionalityIsEnabled = false;
            _ui.ChangeConnectionMaterial("steel");
            _ui.FunctionalityIsEnabled = true;

            Assert.Equal(new[] {ConnectionMaterial.Spring}, chosen);
            Assert.Equal(1, _ui.UIAnimationController.GetInteger("barSelection"));
            Assert.Equal(new[] {_ui.ButtonTapAudioClip}, _ui.AudioSource.Played);
            // A name that is not a known material throws ArgumentException.
            Assert.Throws<ArgumentException>(() => _ui.ChangeConnectionMaterial("wood"));
            // A bar built after the change uses the chosen spring material.
            _scene.Do("press 0.42 0.46");
            _scene.Do("drag 0.42 0.2");
            _scene.Do("release");
            Assert.Contains("SpringBar", _scene.Describe());
        }

        [Fact]
        public void UpgradeNoteShowsOnceForBuildingThenOnceForTheMenu()
        {
            var panel = _ui.UpgradePartsPanel.transform;
            // The building note comes first: after the menu and building calls, only child 0 is
            // shown, and child 2 grows to scale 1 within 40 frames.
            _ui.ShowMenuUpgradeNote();
            _ui.ShowUpgradeNote();
            _scene.Frames(40);
            Assert.Equal(new[] {true, false}, new[] {panel.GetChild(0), panel.GetChild(1)}.Select(c => c.gameObject.activeSelf));
            Assert.Equal(1f, panel.GetChild(2).localScale.x);

            _ui.HideUpgradeNote();
            // Once the building note has been shown, the menu note shows child 1, and child 2 has
            // shrunk to scale 0 after 70 frames.
            _ui.ShowMenuUpgradeNote();
            _scene.Frames(70);
            Assert.Equal(0f, panel.GetChild(2).localScale.x);
            Assert.True(panel.gameObject.activeSelf && panel.GetChild(1).gameObject.activeSelf);

            _ui.HideUpgradeNote();
            _scene.Frames(30);
            _ui.ShowMenuUpgradeNote();
            // Both notes have been shown once and the shop was visited, so the panel stays hidden.
            _ui.RoverShopVisited();
            _ui.ShowUpgradeNote();
            _scene.Frames(40);
            Assert.False(panel.gameObject.activeSelf);
        }

        [Fact]
        public void ZoomModeDimsTheScreenAndStopsBuildingUntilItEnds()
        {
            var manager = UnityEngine.Object.FindObjectOfType<PressingSessionManager>();
            _ui.GoButtonIsEnabled = true;

            // Zoom mode takes a few frames to settle. After them, the zoom handler is on, its
            // panel is shown, and texts and buttons are dimmed to alpha 0.5.
            _scene.Do("tap ToggleZoom");
            _scene.Frames(10);

            Assert.True(UnityEngine.Object.FindObjectOfType<ZoomHandler>().enabled && _ui.ZoomModePanel.gameObject.activeSelf);
            Assert.Equal(0.5f, _ui.MoneyText.color.a, 3);
            Assert.Equal(0.5f, _ui.GridButton.GetComponent<Image>().color.a, 3);
            // The buttons, the zero-races help text and the pressing session manager are all off
            // while zooming, even though the Go flag is set.
            Assert.False(_ui.GoButton.interactable || _ui.RemoveButton.interactable || _ui.GridButton.interactable || _ui.ZeroRacesHelpText.enabled);
            Assert.False(manager.enabled);

            // Turning zoom off restores full alpha, the buttons, the help text and the manager,
            // and hides the zoom panel.
            _scene.Do("tap ToggleZoom");
            _scene.Frames(10);

            Assert.Equal(1f, _ui.MoneyText.color.a, 3);
            Assert.True(_ui.GoButton.interactable && _ui.GridButton.interactable && _ui.ZeroRacesHelpText.enabled && manager.enabled);
            Assert.False(_ui.ZoomModePanel.gameObject.activeSelf);
        }

        [Fact]
        public void NotesAndMessagesStopBuildingUntilAnswered()
        {
            var manager = UnityEngine.Object.FindObjectOfType<PressingSessionManager>();
            // Each message turns off the PressingSessionManager after one frame, and the ok
            // command turns it back on.
            foreach (var show in new Action[] {_ui.ShowChangedToOfflineNote, _ui.ShowRemainingRacesLowWarning, _ui.ShowPassedQualificationNote, _ui.ShowRateMessageBox})
            {
                show();
                _scene.Frames(1);
                Assert.False(manager.enabled);
                Assert.True(_ui.MessageBox.gameObject.activeSelf);
                _scene.Do("ok");
                Assert.True(manager.enabled);
            }
            // Answering the rate message opens the store page exactly once.
            Assert.Equal(new[] {"market://details?id=com.Calvano.RoverGo"}, Application.OpenedURLs);
            Assert.Equal("Images/OkButton", _ui.MessageBox.OkButton.GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void MenuRaisesItsRequestsAndPlaysTheMainMenuTapOnThePreservedSource()
        {
            var menu = _scene.BuildingMenuUI;
            var requests = new List<string>();
            menu.ShowMainMenuRequested += (s, e) => requests.Add("main");
            menu.ShowMissionMenuRequested += (s, e) => requests.Add("mission");
            menu.ShowRoverShopRequested += (s, e) => requests.Add("shop");
            menu.ShowRoverGalleryRequested += (s, e) => requests.Add("gallery");
            menu.ShowDivisionInfoRequested += (s, e) => requests.Add("division");
            menu.ResetBuildRequested += (s, e) => requests.Add("reset");

            // Each menu method raises only its own request, in the order called.
            menu.ShowMainMenu();
            menu.ShowMissionMenu();
            menu.ShowShop();
            menu.ShowRoverGallery();
            menu.ShowDivisionInfo();
            menu.ResetBuild();
            menu.DivisionInfoButtonIsEnabled = false;

            Assert.Equal(new[] {"main", "mission", "shop", "gallery", "division", "reset"}, requests);
            // The audio source kept between scenes played only the main menu tap sound.
            Assert.Equal(new[] {menu.MainMenuButtonTapSound},
                UnityEngine.Object.FindObjectOfType<PreserveBetweenScenesAudioSource>().GetComponent<AudioSource>().Played);
            Assert.False(menu.DivisionInfoButton.interactable);
        }
    }
}
