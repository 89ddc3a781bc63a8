/*
 * Drives the building scene from the RoverGo.Examples host through text commands, then checks its
 * Describe summary and scene objects. Play loads the scene from the temporary folder and passes
 * each line to Do: presses, drags and releases at normalized coordinates, or taps on a named UI
 * action. The summary starts with the counters and player values and ends with each part and its
 * position, so building results are checked at its two ends. A player saved to the database before
 * Play is used by the scene; with none saved, a new player is created and stored.
 */
using System.Collections.Generic;
using System.Linq;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;
using RoverGo.Examples;
using RoverGo.Infrastructure.DataAccess.Common;
using RoverGo.Infrastructure.DataAccess.Divisions;
using RoverGo.Infrastructure.DataAccess.Players;
using RoverGo.UI.Game.Audio;
using UnityEngine;
using Xunit;

namespace RoverGo.Tests.Scene
{
    public class BuildingSceneTests : TempFolder
    {
        /// <summary>
        /// The starting body and its four pivots in normalized coordinates; a scene with no built
        /// parts ends with exactly this text.
        /// </summary>
        private const string Body = "parts: Marvin (0.5, 0.5), MarvinPivot (0.42, 0.46), MarvinPivot (0.58, 0.46), MarvinPivot (0.42, 0.54), MarvinPivot (0.58, 0.54)";

        private BuildingScene Play(params string[] lines)
        {
            var scene = BuildingScene.Load(Path);
            foreach (var line in lines)
            {
                scene.Do(line);
            }
            return scene;
        }

        [Fact]
        public void StartShowsTheBodyAndANewPlayer()
        {
            var scene = Play();

            // A new player starts with 20 races, $0 and no stars, and the division card shows
            // Offline.
            Assert.StartsWith("wheels 2 | springs 2 | rockets 0 | races 20 | money $0 | stars 0 | grid off | zoom off", scene.Describe());
            Assert.EndsWith(Body, scene.Describe());
            Assert.Equal("Offline", scene.BuildingUI.NextShareText.text);
            Assert.True(new PlayerDataService(new DatabasePathProvider(), null).PlayerIsCreated());
        }

        [Fact]
        public void PlayerWithRocketUpgradesPlacesAndCountsARocketOnABar()
        {
            var paths = new DatabasePathProvider();
            var player = new Player {Division = new Division {Id = 1}, Money = new Money(700), Stars = 4, UpgradingStatus = new UpgradingStatus()};
            player.UpgradingStatus.SetLevelOfUpgradeType(6, 2);
            player.SetPractiseDivisions(new Division[0]);
            // Saved before the scene loads so that the scene uses this player. Its remaining race
            // count is left at the default of 0 and shows as races 0.
            new PlayerDataService(paths, new DivisionDataService(paths)).SavePlayer(player);

            // The drag from the pivot at (0.42, 0.46) to (0.42, 0.2) builds a bar and a pivot. The
            // bar is placed at the midpoint, (0.46 + 0.2) / 2 = 0.33. The rocket dropped at (0.43,
            // 0.3) ends up at (0.42, 0.3), on the bar's line.
            var scene = Play("press 0.42 0.46", "drag 0.42 0.2", "release", "tap StartAddingRocket", "drag 0.43 0.3", "release");

            Assert.StartsWith("wheels 2 | springs 2 | rockets 1 | races 0 | money $700 | stars 4", scene.Describe());
            Assert.EndsWith(", Pivot (0.42, 0.2), SteelBar (0.42, 0.33), Rocket (0.42, 0.3)", scene.Describe());
            Assert.Equal("Images/RoverShop/Rocket_0", scene.BuildingUI.DraggableRocketImage.sprite.name);
        }

        [Fact]
        public void ResetBuildEndsThePressAndLeavesOnlyTheBodyWithNothingSelected()
        {
            // Reset is tapped with a bar finished, the new pivot selected and a wheel drag still
            // open.
            var scene = Play("press 0.42 0.46", "drag 0.42 0.3", "drag 0.42 0.2", "release", "press 0.42 0.2", "release", "tap StartAddingWheel", "drag 0.43 0.21");
            Assert.NotEmpty(GameObject.Find("BuildingAudioSource").GetComponent<AudioSource>().Played);
            Assert.Contains("remove button shown", scene.Describe());

            // Reset arrives during the open press, and the following release must end it without
            // building anything.
            scene.Do("tap ResetBuild");
            scene.Do("release");
            Assert.Contains("remove button hidden", scene.Describe());
            var played = GameObject.Find("GameAudioPlayer").GetComponent<GameAudioPlayer>().SoundSource.Played;
            var playedAfterReset = played.Count;
            // Nothing is selected after the reset, so the remove tap plays no sound, which the
            // unchanged count checks.
            scene.Do("tap RemoveSelectedComponent");

            Assert.StartsWith("wheels 2", scene.Describe());
            Assert.EndsWith(Body, scene.Describe());
            Assert.Equal(playedAfterReset, played.Count);
        }

        [Fact]
        public void ToolsOpenNoPressWhileBuildingIsDisabled()
        {
            // Starting the wheel tool while zoom is on adds nothing. After zoom is off, a press
            // and release with no drag builds nothing either.
            var scene = Play("tap ToggleZoom", "tap StartAddingWheel", "release", "tap ToggleZoom", "press 0.42 0.46", "release");

            Assert.StartsWith("wheels 2", scene.Describe());
            Assert.EndsWith(Body, scene.Describe());
        }

        [Fact]
        public void RemoveButtonShowsWhileARemovablePartIsSelected()
        {
            var scene = Play();
            var shown = new List<bool> {scene.Describe().Contains("remove button shown")};
            scene.Do("press 0.42 0.46");
            scene.Do("drag 0.3 0.3");
            foreach (var line in new[] {"release", "press 0.3 0.3", "press 0.9 0.9", "press 0.3 0.3", "press 0.5 0.5", "press 0.3 0.3", "tap RemoveSelectedComponent"})
            {
                scene.Do(line);
                scene.Do("release");
                shown.Add(scene.Describe().Contains("remove button shown"));
            }

            // Traced: nothing is selected at the start, and the newly built pivot at (0.3, 0.3) is
            // not selected after release. Pressing it shows the button, and pressing empty space
            // at (0.9, 0.9) hides it. The body at (0.5, 0.5) is not removable. Removing the
            // selected pivot hides the button again.
            Assert.Equal(new[] {false, false, true, false, true, false, true, false}, shown);
        }

        [Fact]
        public void BarTouchingAnotherBarIsNotBuilt()
        {
            var scene = Play("press 0.42 0.46", "drag 0.42 0.2", "release", "press 0.58 0.46", "drag 0.3 0.3");
            var bars = scene.BuildArea.Cast<Transform>().Where(t => t.gameObject.name == "SteelBar").Select(t => t.GetChild(0).GetComponent<Collider2D>()).ToArray();

            // While the second bar is dragged, the child of the temporary connection has no
            // collider.
            Assert.Null(scene.BuildArea.Cast<Transform>().Single(t => t.gameObject.name == "TemporaryPivotConnection").GetChild(0).GetComponent<Collider2D>());

            // Reports a trigger contact between the two steel bar colliders before release, so the
            // dragged bar is dropped and no pivot at (0.3, 0.3) is built.
            EngineHost.Trigger(bars[0], bars[1], true);
            scene.Do("release");

            Assert.DoesNotContain("Pivot (0.3, 0.3)", scene.Describe());
            Assert.Single(scene.BuildArea.Cast<Transform>(), t => t.gameObject.name == "SteelBar");
        }
    }
}
