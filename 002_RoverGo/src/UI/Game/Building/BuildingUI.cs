/*
 * Drives the building screen: it shows counters, money and mass, and turns taps into request
 * events that listeners act on, including the DisableBuild and EnableBuild requests that pause
 * building. The tap state of Go, Practise, BuyMoreRaces and Mission combines that button's own
 * flag with the screen-wide FunctionalityIsEnabled gate, so either setter can block it. Zoom mode
 * fades and locks the other controls. The upgrade-parts note runs as coroutines that wait for the
 * canvas, and message boxes disable building until they are dismissed. Start must run first so
 * that ToggleZoom has a ZoomHandler.
 */
using System;
using System.Collections;
using RoverGo.App.Game.Building.UI;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.UI.Common;
using RoverGo.UI.Common.BaseTypes;
using RoverGo.UI.Game.DivisionStatistics;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RoverGo.UI.Game.Building
{
    public class BuildingUI : UIWithVoluntaryAdsBase, IBuildingUI
    {
        public Animator UIAnimationController;
        public Toggle GridButton;
        public Toggle ZoomButton;
        public Transform BuildArea;

        public TextMeshProUGUI WheelCounter;
        public TextMeshProUGUI SpringCounter;
        public TextMeshProUGUI RemainingRacesCounter;
        public TextMeshProUGUI RocketCounter;

        public TextMeshPro ZeroRacesHelpText;
        public TextMeshProUGUI MoneyText;
        public TextMeshProUGUI MassText;

        public Image DraggableWheelImage;
        public Image DraggableRocketImage;

        public Button PractiseButton;
        public Button GoButton;
        public Button RemoveButton;
        public Button BuyMoreRacesButton;
        public Button ResetBuildButton;

        public Button MissionButton;
        public GameObject MainMenuButton;
        public GameObject DivisionInfoButton;

        public GameObject MissionMenuButton;
        public GameObject MissionInfoButton;

        public AudioSource AudioSource;
        public AudioClip ButtonTapAudioClip;

        public GameObject UpgradePartsPanel;

        public MessageBox MessageBox;

        public Transform BuildingPanel;
        public Transform BuildingGridCanvas;
        public Transform ZoomModePanel;

        public DivisionInfoUI DivisionInfoUI;

        public event EventHandler StartPractisingRequested = delegate { };
        public event EventHandler RemoveSelectedComponentRequested = delegate { };
        public event EventHandler StartAddingWheelRequested = delegate { };
        public event EventHandler StartAddingRocketRequested = delegate { };
        public event EventHandler StartRacingRequested = delegate { };

        public event EventHandler<SelectedConnectionMaterialChangedEventArgs> SelectedConnectionMaterialChanged = delegate { };

        /// <summary>
        /// Screen-wide gate combined with AND into each flagged button's tap state.
        /// StartAddingWheel, StartAddingRocket and ChangeConnectionMaterial also check it directly.
        /// </summary>
        private bool _functionalityIsEnabled = true;

        /// <summary>
        /// Set by RoverShopVisited. Once it is true, ShowUpgradeNote does nothing.
        /// </summary>
        private bool _roverShopVisited;

        /// <summary>
        /// Tracks which upgrade note variant is up. It is null before any ShowUpgradeNote, false
        /// for the building variant, and true after ShowMenuUpgradeNote switched to the menu
        /// variant. UpgradeNoteHider reads it to pick the note to shrink.
        /// </summary>
        private bool? _upgradeNoteShowed;

        /// <summary>
        /// Found once in Start. While it is null, ToggleZoom does nothing.
        /// </summary>
        private ZoomHandler _zoomHandler;

        public event EventHandler ToggleGridRequested = delegate { };
        public event EventHandler EnableBuildRequested = delegate { };
        public event EventHandler DisableBuildRequested = delegate { };
        public event EventHandler BuyMoreRacesRequested = delegate { };
        public event EventHandler StartMissionRequested = delegate { };

        public bool FunctionalityIsEnabled
        {
            get { return _functionalityIsEnabled; }
            // Zoom, grid, remove and reset follow the value directly. The four flagged buttons
            // become tappable only if their own flag is also true; for example, setting true while
            // GoButtonIsEnabled is false keeps Go untappable.
            set
            {
                _functionalityIsEnabled = value;
                ZoomButton.interactable = value;
                GridButton.interactable = value;
                RemoveButton.interactable = value;
                ResetBuildButton.interactable = value;
                GoButton.interactable = value && GoButtonIsEnabled;
                PractiseButton.interactable = value && PractiseButtonIsEnabled;
                BuyMoreRacesButton.interactable = value && BuyMoreRacesButtonIsEnabled;
                MissionButton.interactable = value && MissionButtonIsEnabled;
            }
        }

        /// <summary>
        /// Shared parent of the action buttons. ToggleZoom walks its children to lock and fade
        /// them.
        /// </summary>
        public GameObject Buttons
        {
            get { return GoButton.transform.parent.gameObject; }
        }

        /// <summary>
        /// The animator's object serves as the canvas, and the note coroutines wait until it is
        /// active.
        /// </summary>
        private GameObject Canvas
        {
            get { return UIAnimationController.gameObject; }
        }

        public bool RemovePartButtonIsVisible
        {
            set { RemoveButton.gameObject.SetActive(value); }
        }

        public bool GoButtonIsVisible
        {
            set { GoButton.gameObject.SetActive(value); }
        }

        private bool _goButtonEnabled;

        public bool GoButtonIsEnabled
        {
            get { return _goButtonEnabled; }
            // Stores the flag and reapplies it together with the screen-wide gate. The Mission,
            // Practise and BuyMoreRaces setters below follow the same pattern.
            set
            {
                _goButtonEnabled = value;
                GoButton.interactable = _goButtonEnabled && _functionalityIsEnabled;
            }
        }

        private int _missionButtonIsVisible = 0;

        public int MissionButtonIsVisible
        {
            get { return _missionButtonIsVisible; }
            // Any positive value enters mission mode and labels the button with the number. For
            // example, 3 gives "Mission 3" and swaps the main menu and division info buttons for
            // mission menu and mission info. Zero or less swaps them back and hides the mission
            // button, though its label still receives the number.
            set
            {
                _missionButtonIsVisible = value;
                var missionButtonVisible = _missionButtonIsVisible > 0;
                MissionButton.GetComponent<TextMeshProUGUI>().text = String.Format("Mission {0}", _missionButtonIsVisible);
                MissionButton.gameObject.SetActive(missionButtonVisible);
                MainMenuButton.SetActive(!missionButtonVisible);
                MissionMenuButton.SetActive(missionButtonVisible);
                DivisionInfoButton.SetActive(!missionButtonVisible);
                MissionInfoButton.SetActive(missionButtonVisible);
            }
        }

        private bool _missionButtonEnabled;

        public bool MissionButtonIsEnabled
        {
            get { return _missionButtonEnabled; }
            set {
                _missionButtonEnabled = value;
                MissionButton.interactable = _missionButtonEnabled && _functionalityIsEnabled;
            }
        }


        public bool PractiseButtonIsVisible
        {
            set { PractiseButton.gameObject.SetActive(value); }
        }

        private bool _practiseButtonIsEnabled;

        public bool PractiseButtonIsEnabled
        {
            get { return _practiseButtonIsEnabled; }
            set
            {
                _practiseButtonIsEnabled = value;
                PractiseButton.interactable = _practiseButtonIsEnabled && _functionalityIsEnabled;
            }
        }

        private bool _buyMoreRacesButtonIsEnabled;

        public bool BuyMoreRacesButtonIsEnabled
        {
            get { return _buyMoreRacesButtonIsEnabled; }
            set
            {
                _buyMoreRacesButtonIsEnabled = value;
                BuyMoreRacesButton.interactable = _buyMoreRacesButtonIsEnabled && _functionalityIsEnabled;
            }
        }

        public void SetMoney(Money money)
        {
            MoneyText.text = money.ToString();
        }

        public void SetStarCount(int count)
        {
            StarCountText.text = count.ToString();
        }

        public void SetSpringCount(int count)
        {
            SpringCounter.text = count.ToString();
        }

        public void SetMass(int mass)
        {
            MassText.text = mass + "kg";
        }

        public void SetRemainingRaceCount(int count)
        {
            // The buy button appears only when no races remain: a count of 0 or less shows it, and
            // 1 hides it.
            BuyMoreRacesButton.gameObject.SetActive(count <= 0);
            RemainingRacesCounter.text = count.ToString();
        }

        public void OnBuyMoreRacesButtonClicked()
        {
            BuyMoreRacesRequested(this, EventArgs.Empty);
        }

        public void OnGoButtonClick()
        {
            if (StartRacingRequested != null)
            {
                StartRacingRequested(this, EventArgs.Empty);
            }
        }

        public void OnPractiseButtonClick()
        {
            if (StartPractisingRequested != null)
            {
                StartPractisingRequested(this, EventArgs.Empty);
            }
        }

        public void OnMissionButtonClick()
        {
            if (StartMissionRequested != null) {
                StartMissionRequested(this, EventArgs.Empty);
            }
        }

        public void RemoveSelectedComponent()
        {
            if (RemoveSelectedComponentRequested != null)
            {
                RemoveSelectedComponentRequested(this, EventArgs.Empty);
            }
        }

        public void StartAddingWheel()
        {
            // Raised only while FunctionalityIsEnabled is true; otherwise the request is dropped.
            if (FunctionalityIsEnabled && StartAddingWheelRequested != null)
            {
                StartAddingWheelRequested(this, EventArgs.Empty);
            }
        }

        public void StartAddingRocket()
        {
            if (FunctionalityIsEnabled && StartAddingRocketRequested != null)
            {
                StartAddingRocketRequested(this, EventArgs.Empty);
            }
        }

        public void ToggleGrid()
        {
            // The grid image follows the toggle's current isOn value, so this must be called after
            // the toggle has changed. The request is raised afterwards.
            BuildArea.GetComponent<Image>().enabled = GridButton.isOn;
            if (ToggleGridRequested != null)
            {
                ToggleGridRequested(this, EventArgs.Empty);
            }
        }

        public void ShowZeroRacesHelpText(bool show)
        {
            ZeroRacesHelpText.gameObject.SetActive(show);
        }

        public void UpdateRemainingTime(TimeSpan remainingTime)
        {
            // One formatted remaining time feeds three displays: the help text, the division info
            // share timer and the Top5 box's cancel text.
            ZeroRacesHelpText.text = String.Format("AFTER THE SEASON ({0})<br>YOU ALWAYS GET 20 RACES",
                Utils.FormatRemainingTime(remainingTime));

            DivisionInfoUI.UpdateRemainingShareTime(remainingTime);

            Top5Box.CancelText.text = Top5BoxWaitTimeText(Utils.FormatRemainingTime(remainingTime));
        }

        public void ToggleZoom()
        {
            // Does nothing unless Start found a ZoomHandler.
            if (_zoomHandler != null) {
                _zoomHandler.enabled = ZoomButton.isOn;
                ZoomModePanel.gameObject.SetActive(ZoomButton.isOn);

                // Each child visited under the zoom panel's parent, except the zoom panel itself,
                // fades to half alpha while zoomed and back to full alpha afterwards.
                Utils.IterateChildren(ZoomModePanel.parent.gameObject, go =>
                {
                    if (!go.Equals(ZoomModePanel.gameObject))
                    {
                        var img = go.GetComponent<Image>();
                        if (img != null) StartCoroutine(FadeColor(img, new Color(1f, 1f, 1f, ZoomButton.isOn ? 0.5f : 1f)));

                        var txt = go.GetComponent<TextMeshProUGUI>();
                        if (txt != null) StartCoroutine(FadeColor(txt, new Color(txt.color.r, txt.color.g, txt.color.b, ZoomButton.isOn ? 0.5f : 1f)));
                    }
                });

                Utils.IterateChildren(Buttons, go =>
                {
                    var btn = go.GetComponent<Button>();
                    if (btn != null)
                    {
                        // While zoomed, every button here is locked. When zoom ends, the four
                        // flagged buttons return to their own flag and every other button becomes
                        // tappable again.
                        if (btn == GoButton)
                            btn.interactable = !ZoomButton.isOn && GoButtonIsEnabled;
                        else if (btn == BuyMoreRacesButton)
                            btn.interactable = !ZoomButton.isOn && BuyMoreRacesButtonIsEnabled;
                        else if (btn == PractiseButton)
                            btn.interactable = !ZoomButton.isOn && PractiseButtonIsEnabled;
                        else if (btn == MissionButton)
                            btn.interactable = !ZoomButton.isOn && MissionButtonIsEnabled;
                        else
                            btn.interactable = !ZoomButton.isOn;
                    }

                    // Images fade to white at the target alpha, which replaces any tint they had.
                    // Text keeps its colour and changes only its alpha.
                    var img = go.GetComponent<Image>();
                    if (img != null) StartCoroutine(FadeColor(img, new Color(1f, 1f, 1f, ZoomButton.isOn ? 0.5f : 1f)));

                    var txt = go.GetComponent<TextMeshProUGUI>();
                    if (txt != null) StartCoroutine(FadeColor(txt, new Color(txt.color.r, txt.color.g, txt.color.b, ZoomButton.isOn ? 0.5f : 1f)));
                });

                RemoveButton.interactable = GridButton.interactable = !ZoomButton.isOn;
                // The zero-races help text stays hidden unless zoom is off and the handler reports
                // IsNotZoomed.
                ZeroRacesHelpText.enabled = !ZoomButton.isOn && _zoomHandler.IsNotZoomed;

                // Entering zoom pauses building through the DisableBuild request, and leaving it
                // resumes building through EnableBuild.
                if (ZoomButton.isOn)
                    DisableBuild();
                else
                    EnableBuild();
            }
        }

        /// <summary>
        /// Eases from the colour at the start to the target over 0.1 s. A target that is neither an
        /// Image nor a TextMeshProUGUI finishes at once with no change.
        /// </summary>
        private IEnumerator FadeColor(object target, Color color)
        {
            var fadeDuration = .1f;

            if (target != null)
            {
                if (target is Image)
                {
                    var origCol = (target as Image).color;
                    yield return Utils.Anim(fadeDuration, ratio => (target as Image).color = Color.Lerp(origCol, color, Utils.EaseInOut(ratio)));
                }
                else if (target is TextMeshProUGUI)
                {
                    var origCol = (target as TextMeshProUGUI).color;
                    yield return Utils.Anim(fadeDuration, ratio => (target as TextMeshProUGUI).color = Color.Lerp(origCol, color, Utils.EaseInOut(ratio)));
                }
            }
        }

        public void ChangeConnectionMaterial(string newMaterial)
        {
            if (_functionalityIsEnabled)
            {
                // Parsing ignores letter case. A name that matches no member makes Enum.Parse
                // throw, so nothing after it runs.
                var connectionMaterial = (ConnectionMaterial) Enum.Parse(typeof (ConnectionMaterial), newMaterial, true);
                if (SelectedConnectionMaterialChanged != null)
                {
                    SelectedConnectionMaterialChanged(this, new SelectedConnectionMaterialChangedEventArgs(connectionMaterial));
                    // The animator's barSelection integer receives the enum's numeric value, so
                    // the member order must match the animation setup.
                    UIAnimationController.SetInteger("barSelection", (int) connectionMaterial);

                    AudioSource.PlayOneShot(ButtonTapAudioClip);
                }
            }
        }

        public void SetWheelCount(int count)
        {
            // Negative counts display as "0"; for example, -2 shows 0.
            WheelCounter.text = count >= 0 ? count.ToString() : "0";
        }

        public void SetWheelImage(string image)
        {
            // Loads the sprite from a Resources path. A path with no sprite leaves the image with
            // a null sprite.
            DraggableWheelImage.sprite = Resources.Load<Sprite>(image);
        }

        public void SetRocketCount(int count)
        {
            RocketCounter.text = count >= 0 ? count.ToString() : "0";
        }

        public void SetRocketImage(string image)
        {
            DraggableRocketImage.sprite = Resources.Load<Sprite>(image);
        }

        public void RoverShopVisited()
        {
            _roverShopVisited = true;
        }

        public void ShowMenuUpgradeNote()
        {
            // Acts only while the building variant is marked, so the menu variant replaces it at
            // most once per ShowUpgradeNote.
            if (_upgradeNoteShowed.HasValue && !_upgradeNoteShowed.Value)
            {
                _upgradeNoteShowed = true;
                StartCoroutine(UpgradeNoteShower(true));
            }
        }

        public void ShowUpgradeNote()
        {
            // Skipped once the shop has been visited. Otherwise it marks the building variant and
            // shows it.
            if (!_roverShopVisited)
            {
                _upgradeNoteShowed = false;
                StartCoroutine(UpgradeNoteShower(_upgradeNoteShowed.Value));
            }
        }

        public void HideUpgradeNote()
        {
            StartCoroutine(UpgradeNoteHider());
        }

        public void ShowPassedQualificationNote()
        {
            StartCoroutine(PassedQualificationNoteShower());
        }

        public void ShowChangedToOfflineNote()
        {
            ShowMessageWithOkButtonWithDisabledBuild(ConnectionFailedMessages.ConnectionFailedFirstTimeMessage);
        }

        public void ShowRemainingRacesLowWarning()
        {
            ShowMessageWithOkButtonWithDisabledBuild("You only have 5 races left before the next season. Make sure to practice well before racing.");
        }

        private IEnumerator UpgradeNoteShower(bool menu)
        {
            // Waits until the canvas is active and the panel is closed, so a second request queues
            // behind an open note instead of overlapping it.
            yield return new WaitUntil(() => Canvas.activeSelf && !UpgradePartsPanel.activeSelf);

            // Child 2 is the note grown for the building variant and child 3 for the menu variant.
            // Child 0 is shown for the building variant and child 1 for the menu variant.
            var upgradePartsNote = UpgradePartsPanel.transform.GetChild(menu ? 3 : 2);

            UpgradePartsPanel.transform.GetChild(0).gameObject.SetActive(!menu);
            UpgradePartsPanel.transform.GetChild(1).gameObject.SetActive(menu);
            UpgradePartsPanel.SetActive(true);

            // The note grows from zero to full scale over 0.5 s. The panel image starts catching
            // taps only once the growth ends.
            StartCoroutine(Utils.Anim(.5f,
                ratio => upgradePartsNote.localScale = Vector3.one * Utils.EaseInOut(ratio),
                () =>
                {
                    UpgradePartsPanel.GetComponent<Image>().raycastTarget = true;
                }));
        }

        private IEnumerator UpgradeNoteHider()
        {
            // Null counts as the building variant, so child 2 is shrunk when no variant was set.
            var menu = _upgradeNoteShowed != null && _upgradeNoteShowed.Value;
            var upgradePartsNote = UpgradePartsPanel.transform.GetChild(menu ? 3 : 2);

            // The panel stops catching taps first, so it does not block input during the 0.4 s
            // shrink that precedes deactivation.
            UpgradePartsPanel.GetComponent<Image>().raycastTarget = false;

            yield return Utils.Anim(.4f, ratio => upgradePartsNote.localScale = Vector3.one * Utils.EaseInOut(1f - ratio));

            UpgradePartsPanel.SetActive(false);
        }

        private IEnumerator PassedQualificationNoteShower()
        {
            // Waits until the canvas is active before disabling building and showing the message.
            yield return new WaitUntil(() => Canvas.activeSelf);
            ShowMessageWithOkButtonWithDisabledBuild("Congratulations, you passed the qualification! Start competing by pressing \"GO\".");
        }

        private void ShowMessageWithOkButtonWithDisabledBuild(string message)
        {
            // Building stays paused from here until the OK callback raises EnableBuild.
            DisableBuild();
            MessageBox.ShowMessageWithOkButton(message,
                () => EnableBuild());
        }

        public void ShowRateMessageBox()
        {
            // Both buttons reset the message box's default buttons and resume building. The accept
            // button also opens the listing URL first.
            DisableBuild();
            MessageBox.ShowRateMessageBox("Thank you for playing Rover Builder GO!<br>Would you like to rate us?",
                () =>
                {
                    Application.OpenURL("market://details?id=com.Calvano.RoverGo");
                    MessageBox.ResetDefaultButtons();
                    EnableBuild();
                },
                () =>
                {
                    MessageBox.ResetDefaultButtons();
                    EnableBuild();
                });
        }

        public void DisableBuild()
        {
            // Only raises the request; subscribers carry out the actual disabling. EnableBuild
            // below works the same way.
            if (DisableBuildRequested != null)
            {
                DisableBuildRequested(this, EventArgs.Empty);
            }
        }

        public void EnableBuild()
        {
            if (EnableBuildRequested != null)
            {
                EnableBuildRequested(this, EventArgs.Empty);
            }
        }

        private void Start()
        {
            // The building panel moves under the grid canvas and keeps its world position.
            BuildingPanel.SetParent(BuildingGridCanvas, true);

            // Looked up once here; if no ZoomHandler exists now, zoom stays inert for this screen.
            _zoomHandler = FindObjectOfType<ZoomHandler>();
        }
    }
}
