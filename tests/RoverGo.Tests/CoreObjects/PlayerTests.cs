/*
 * Checks Player and its parts in memory: change events that fire only on real changes, the
 * practise-division list, detaching of listeners, equality by Id and copying of rankings.
 * ComponentLevels is tested for its start values and its own change events, which stay attached
 * when the player's listeners are removed. UpgradingStatus goes through Newtonsoft.Json and back
 * to show that its levels survive serialization.
 */
using System;
using System.Collections.Generic;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;
using Newtonsoft.Json;
using Xunit;

namespace RoverGo.Tests.CoreObjects
{
    public class PlayerTests
    {
        [Fact]
        public void ChangeEventsFireOnlyOnRealChanges()
        {
            var player = new Player { Money = new Money(10) };
            var raised = new List<string>();
            StarsChangedEventArgs stars = null;
            player.MoneyChanged += (s, e) => raised.Add("money");
            player.StarsChanged += (s, e) => { raised.Add("stars"); stars = e; };
            player.RemainingRacesChanged += (s, e) => raised.Add("races");
            player.HasEarnedMoneyFromRaceChanged += (s, e) => raised.Add("earned");

            // Traced against the expected list: money 10 to 10 raises nothing and 10 to 12 raises
            // one event. Stars 0 to 5 and 5 to 8 raise one each, while the repeated 5 raises
            // nothing. Races start at 0, so only 3 raises. HasEarnedMoneyFromRace is already
            // false, so only true raises.
            player.Money = new Money(10);
            player.Money = new Money(12);
            player.Stars = 5;
            player.Stars = 5;
            player.Stars = 8;
            player.RemainingRacesInCurrentShare = 0;
            player.RemainingRacesInCurrentShare = 3;
            player.HasEarnedMoneyFromRace = false;
            player.HasEarnedMoneyFromRace = true;

            Assert.Equal(new[] { "money", "stars", "stars", "races", "earned" }, raised);
            // The captured args belong to the last stars change, so 8 minus 5 gives a Changement
            // of 3.
            Assert.Equal(8, stars.NewCount);
            Assert.Equal(5, stars.OldCount);
            Assert.Equal(3, stars.Changement);
        }

        [Fact]
        public void PractiseDivisionIsAddedOnceByIdWithOneEvent()
        {
            var player = new Player();
            var count = 0;
            player.PractiseDivisionsChanged += (s, e) => count++;
            // The practise list must be set before it is read or added to. A fresh Player's
            // PractiseDivisions throws ArgumentNullException, as asserted below.
            player.SetPractiseDivisions(new[] { new Division { Id = 1 } });

            player.AddPractiseDivision(new Division { Id = 2 });
            player.AddPractiseDivision(new Division { Id = 2 });

            // Across the initial set and both adds, only one event is counted. The second Division
            // with Id 2 is not added again, which leaves two entries.
            Assert.Equal(1, count);
            Assert.Equal(2, player.PractiseDivisions.Count);
            Assert.Throws<ArgumentNullException>(() => new Player().PractiseDivisions);
        }

        [Fact]
        public void DeleteListenersFromEventsLeavesComponentLevelsEventsAlone()
        {
            var player = new Player();
            var raised = new List<string>();
            player.MoneyChanged += (s, e) => raised.Add("money");
            player.StarsChanged += (s, e) => raised.Add("stars");
            player.PractiseDivisionsChanged += (s, e) => raised.Add("practise");
            player.RemainingRacesChanged += (s, e) => raised.Add("races");
            player.HasEarnedMoneyFromRaceChanged += (s, e) => raised.Add("earned");
            player.ComponentLevels.MaxWheelCountChanged += (s, e) => raised.Add("wheels");
            player.SetPractiseDivisions(new Division[0]);

            // Removes the handlers on the player's own events, so only the handler on
            // ComponentLevels still runs when MaxWheelCount changes.
            player.DeleteListenersFromEvents();
            player.Money = new Money(1);
            player.Stars = 1;
            player.AddPractiseDivision(new Division { Id = 1 });
            player.RemainingRacesInCurrentShare = 1;
            player.HasEarnedMoneyFromRace = true;
            player.ComponentLevels.MaxWheelCount = 5;

            Assert.Equal(new[] { "wheels" }, raised);
        }

        [Fact]
        public void PlayersAreEqualByIdAndCopyRankings()
        {
            var player = new Player { Id = 4, Name = "a" };
            var other = new Player { Id = 4, Name = "b", Ranking = 2, RelativeRanking = 0.5 };

            Assert.True(player == other);
            Assert.False(player == new Player { Id = 5 });
            // Copies Ranking and RelativeRanking from the other player; equality above already
            // ignores the names.
            player.CopyRankings(other);
            Assert.Equal(2, player.Ranking);
            Assert.Equal(0.5, player.RelativeRanking);
        }

        [Fact]
        public void ComponentLevelsStartStateAndChangeEvents()
        {
            var levels = ComponentLevels.CreateStartStateLevels();
            Assert.Equal(2, levels.MaxWheelCount);
            Assert.Equal(2, levels.MaxSpringCount);
            Assert.Equal(0, levels.MaxRocketCount);
            Assert.Equal(0.2f, levels.WheelGrip);
            Assert.Equal(7f, levels.MaxSpringStiffness);
            Assert.Equal(4f, levels.RocketThrustPower);
            Assert.Equal(1.5f, levels.RocketBurnTime);

            var raised = new List<string>();
            levels.MaxWheelCountChanged += (s, e) => raised.Add("wheels");
            levels.MaxSpringCountChanged += (s, e) => raised.Add("springs");
            levels.MaxRocketCountChanged += (s, e) => raised.Add("rockets");
            levels.WheelImageChanged += (s, e) => raised.Add("wheelImage");
            levels.RocketImageChanged += (s, e) => raised.Add("rocketImage");

            // Setting MaxWheelCount to its start value of 2 raises nothing. MotorPowerLevel raises
            // WheelImageChanged and RocketThrustLevel raises RocketImageChanged, and the repeated
            // value 1 raises nothing the second time.
            levels.MaxWheelCount = 2;
            levels.MaxWheelCount = 3;
            levels.MaxSpringCount = 3;
            levels.MaxRocketCount = 1;
            levels.MotorPowerLevel = 1;
            levels.RocketThrustLevel = 1;
            levels.RocketThrustLevel = 1;

            Assert.Equal(new[] { "wheels", "springs", "rockets", "wheelImage", "rocketImage" }, raised);
        }

        [Fact]
        public void UpgradingStatusLevelsSurviveAJsonRoundTrip()
        {
            var status = new UpgradingStatus();
            status.SetLevelOfUpgradeType(6, 2);
            // Setting type 6 again overwrites its level with 3 rather than adding to it. A type
            // that was never set, such as 2, reads as 0 after the round trip.
            status.SetLevelOfUpgradeType(6, 3);
            status.SetLevelOfUpgradeType(1, 4);

            var copy = JsonConvert.DeserializeObject<UpgradingStatus>(JsonConvert.SerializeObject(status));

            Assert.Equal(3, copy.GetLevelOfUpgradeType(6));
            Assert.Equal(4, copy.GetLevelOfUpgradeType(1));
            Assert.Equal(0, copy.GetLevelOfUpgradeType(2));
        }
    }
}
