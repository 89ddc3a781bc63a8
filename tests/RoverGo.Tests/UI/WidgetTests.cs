/*
 * Exercises UI widgets and helpers against a simulated engine host that each test resets in its
 * constructor, advancing time in fixed 1/60-second frames. The tests drive components through
 * their pointer handlers and public methods, then check active flags, colours, sprite names,
 * played clips and formatted strings. Several checks depend on timing: the message box callbacks
 * record the box's active state at the moment they run, the coroutine test counts steps across a
 * stop, and the audio test loads a scene before asserting which component is left.
 */
using System;
using System.Collections;
using RoverGo.App.Shared.Coroutines;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;
using RoverGo.Examples;
using RoverGo.UI.Common;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace RoverGo.Tests.UI
{
    public class WidgetTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so resetting the host here gives each test a
        /// fresh scene and frame clock.
        /// </summary>
        public WidgetTests()
        {
            EngineHost.Reset();
        }

        /// <summary>
        /// Advances the host by count frames of 1/60 s each, so Frames(10) is about 0.167 s of
        /// simulated time; a count of zero or less runs no frame.
        /// </summary>
        private static void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineHost.Frame(1f / 60f);
            }
        }

        [Fact]
        public void MessageBoxHidesBeforeItCallsTheChosenAction()
        {
            var gameObject = new GameObject("MessageBox");
            // The callbacks below read activeSelf when they are invoked, so the expected False
            // shows the box is hidden before the chosen action runs.
            gameObject.SetActive(false);
            var box = BuildingScene.Fill(gameObject.AddComponent<MessageBox>());
            // Hidden child of the badge image; only the rate dialog is expected to switch it on.
            var star = new GameObject("Star");
            star.SetActive(false);
            star.transform.SetParent(box.AdvanceBadgeImage.transform, false);
            string chosen = null;

            box.ShowConfirmationMessageWithOkCancelButtonsAndBadge("Sure?", () => chosen = "ok while shown: " + box.gameObject.activeSelf, () => chosen = "cancel");
            Assert.True(box.CancelButton.gameObject.activeSelf && box.AdvanceBadgeImage.gameObject.activeSelf);
            box.OkButton.OnPointerClick(null);
            Assert.Equal("ok while shown: False", chosen);

            // The variant without a badge must turn off the badge left on by the previous call.
            box.ShowConfirmationMessageWithOkCancelButtons("Again?", () => chosen = "ok", () => chosen = "cancel: " + box.gameObject.activeSelf);
            Assert.False(box.AdvanceBadgeImage.gameObject.activeSelf);
            box.CancelButton.OnPointerClick(null);
            Assert.Equal("cancel: False", chosen);

            // The single-button form hides cancel but shows the badge.
            box.ShowMessageWithOkButtonAndBadge("Note", () => chosen = "noted");
            Assert.Equal("Note", box.Text.text);
            Assert.False(box.CancelButton.gameObject.activeSelf);
            Assert.True(box.AdvanceBadgeImage.gameObject.activeSelf);
            box.OkButton.OnPointerClick(null);
            Assert.Equal("noted", chosen);

            // The rate dialog keeps the badge object active with its Image disabled, shows the
            // star child and swaps both button sprites for the rate resources.
            box.ShowRateMessageBox("Rate?", () => chosen = "rate", () => chosen = "later");
            Assert.True(box.AdvanceBadgeImage.gameObject.activeSelf && star.activeSelf && box.CancelButton.gameObject.activeSelf);
            Assert.False(box.AdvanceBadgeImage.enabled);
            Assert.Equal("Prefabs/Rate/rate_button", box.OkButton.GetComponent<Image>().sprite.name);
            Assert.Equal("Prefabs/Rate/no_button", box.CancelButton.GetComponent<Image>().sprite.name);
            box.CancelButton.OnPointerClick(null);
            // ResetDefaultButtons restores the sprites the rate dialog replaced; the test calls it
            // itself after the click.
            box.ResetDefaultButtons();
            Assert.Equal("later", chosen);
            Assert.Equal("Images/OkButton", box.OkButton.GetComponent<Image>().sprite.name);
            Assert.Equal("Images/CancelButton", box.CancelButton.GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void IterativeButtonTintsTheTargetAndItsChildren()
        {
            var button = new GameObject("Button").AddComponent<IterativeButton>();
            var target = new GameObject("Background").AddComponent<Image>();
            var label = new GameObject("Label").AddComponent<TextMeshProUGUI>();
            target.transform.SetParent(button.transform, false);
            // The label is nested under the target graphic, so checking its green channel shows
            // the tint reaches the target's children too.
            label.transform.SetParent(target.transform, false);
            button.targetGraphic = target;

            // Each pointer event is paired with the colour the button's ColorBlock gives that
            // state; ten frames let any transition finish before comparing to three decimal
            // places.
            foreach (var (act, color) in new (Action, Color)[]
                     {
                         (() => button.OnPointerDown(null), button.colors.pressedColor),
                         (() => button.OnPointerEnter(null), button.colors.highlightedColor),
                         (() => button.OnPointerUp(null), button.colors.normalColor)
                     })
            {
                act();
                Frames(10);
                Assert.Equal(color.r, target.color.r, 3);
                Assert.Equal(color.g, label.color.g, 3);
            }
        }

        [Fact]
        public void OnlyTheFirstPreservedAudioSourceSurvivesAndPlays()
        {
            // Each call makes a separate object with its own AudioSource, so two candidates exist
            // before the scene load.
            PreserveBetweenScenesAudioSource Create()
            {
                var gameObject = new GameObject("Preserved");
                gameObject.AddComponent<AudioSource>();
                return gameObject.AddComponent<PreserveBetweenScenesAudioSource>();
            }
            var first = Create();
            Create();
            var clip = Resources.Load<AudioClip>("Tap");

            EngineHost.LoadScene();
            first.PlayOneShot(clip);

            // After the load exactly one instance remains and it is the first one created, not the
            // later duplicate.
            Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(PreserveBetweenScenesAudioSource))));
            // PlayOneShot on the preserved component reaches its AudioSource, whose Played list
            // then holds exactly that clip.
            Assert.Equal(new[] {clip}, first.GetComponent<AudioSource>().Played);
        }

        /// <summary>
        /// Minimal concrete switcher whose screen list is assigned directly by the test.
        /// </summary>
        private class ScreenSwitcher : StarShopUISwitcherBase
        {
            public GameObject[] Screens;

            protected override GameObject[] GetAllUIObjects() => Screens;
        }

        [Fact]
        public void StarShopSwitcherReturnsToTheScreensShownBefore()
        {
            var switcher = new GameObject("Switcher").AddComponent<ScreenSwitcher>();
            switcher.StarShopUI = new GameObject("StarShop");
            // The shop object is also in the list, so switching must leave it on while hiding the
            // rest; Hidden starts inactive to check it stays off afterwards.
            switcher.Screens = new[] {new GameObject("Building"), new GameObject("Menu"), new GameObject("Hidden"), switcher.StarShopUI};
            switcher.Screens[2].SetActive(false);
            switcher.StarShopUI.SetActive(false);

            switcher.SwitchToStarShopUI();
            Assert.Equal(new[] {false, false, false, true}, Array.ConvertAll(switcher.Screens, s => s.activeSelf));
            // Only screens that were active before the switch come back; Hidden stays inactive and
            // the shop is turned off.
            switcher.HideStarShopUI();
            Assert.Equal(new[] {true, true, false, false}, Array.ConvertAll(switcher.Screens, s => s.activeSelf));
        }

        [Fact]
        public void CoroutinerRunsAndStopsACoroutine()
        {
            ICoroutiner coroutiner = new GameObject("Coroutiner").AddComponent<Coroutiner>();
            var steps = 0;
            IEnumerator Count()
            {
                while (true)
                {
                    steps++;
                    yield return null;
                }
            }

            var coroutine = coroutiner.StartCoroutine(Count());
            Frames(2);
            coroutiner.StopCoroutine(coroutine);
            Frames(2);

            // Expected 3: one step when the coroutine starts, one in each of the two frames, and
            // none in the two frames after the stop.
            Assert.Equal(3, steps);
        }

        [Fact]
        public void UtilsFormatTimesPercentagesMoneyAndOrdinals()
        {
            // Spans over an hour show hours and minutes, while exactly one hour shows as 60min 0s,
            // so the hour form applies only above 60 minutes; a negative span clamps to 0min 0s.
            Assert.Equal("25h 30min", Utils.FormatRemainingTime(new TimeSpan(25, 30, 0)));
            Assert.Equal("60min 0s", Utils.FormatRemainingTime(TimeSpan.FromHours(1)));
            Assert.Equal("2min 5s", Utils.FormatRemainingTime(TimeSpan.FromSeconds(125)));
            Assert.Equal("0min 0s", Utils.FormatRemainingTime(TimeSpan.FromSeconds(-30)));
            // 0.256 rounds to 26%, 12.3456 s to two decimals gives 12.35s, and a player without a
            // best drive yields a dash.
            Assert.Equal("26%", Utils.FormatPercentage(0.256));
            Assert.Equal("12.35s", Utils.FormatToSeconds(TimeSpan.FromSeconds(12.3456)));
            Assert.Equal("-", Utils.FormatTimeOfBestDriveOfPlayer(new Player()));
            Assert.Equal("7.00s", Utils.FormatTimeOfBestDriveOfPlayer(new Player {BestDrive = new Drive {ElapsedTime = TimeSpan.FromSeconds(7)}}));
            Assert.Equal("$40", Utils.FormatMoney(40));
            Assert.Equal("<size=20><b>Go</b></size>", "Go".Bold(true));
            // Suffixes follow the last digit except for 11 to 13 in the last two digits, so 22
            // gets nd while 11 and 112 get th; zero gets no suffix.
            Assert.Equal(new[] {"0", "1<size=25>st</size>", "22<size=25>nd</size>", "3<size=25>rd</size>", "11<size=25>th</size>", "112<size=25>th</size>", "104<size=25>th</size>"},
                Array.ConvertAll(new[] {0, 1, 22, 3, 11, 112, 104}, Utils.AddOrdinal));
        }

        [Fact]
        public void EasingCurvesStartAndEndAtTheirBounds()
        {
            // Quarter-point samples use exact float equality; for EaseInOut the values at t and
            // 1-t sum to 1, e.g. 0.125 and 0.875.
            Assert.Equal(new[] {0f, 0.125f, 0.5f, 0.875f, 1f}, Array.ConvertAll(new[] {0f, 0.25f, 0.5f, 0.75f, 1f}, Utils.EaseInOut));
            Assert.Equal(new[] {0.125f, 0.75f}, new[] {Utils.EaseIn(0.25f), Utils.EaseIn(0.75f)});
            Assert.Equal(new[] {0.25f, 0.875f}, new[] {Utils.EaseOut(0.25f), Utils.EaseOut(0.75f)});
        }
    }
}
