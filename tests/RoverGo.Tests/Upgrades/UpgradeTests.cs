/*
 * Checks component upgrades against a fresh start-state level set made per test instance, and
 * clears the recorded analytics progression events in the constructor so each test sees only its
 * own. Upgrades are built by a helper with a fixed price and a chosen level and waiting time. The
 * tests cover the timed path, where Update finishes an upgrade once its wait has elapsed, skipping
 * the wait, immediate and bulk upgrades that send no analytics, and how collections, columns and
 * the shop expose next levels, image names, counters and flattened lists.
 */
using System;
using System.Collections.Generic;
using GameAnalyticsSDK;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Upgrades;
using RoverGo.Domain.Upgrades.Implementations.Rockets;
using RoverGo.Domain.Upgrades.Implementations.Springs;
using RoverGo.Domain.Upgrades.Implementations.Wheels;
using Xunit;

namespace RoverGo.Tests.Upgrades
{
    public class UpgradeTests
    {
        /// <summary>
        /// The initialiser runs for every test instance, so each test starts from the start-state
        /// levels.
        /// </summary>
        private readonly ComponentLevels _levels = ComponentLevels.CreateStartStateLevels();

        public UpgradeTests()
        {
            GameAnalytics.ProgressionEvents.Clear();
        }

        /// <summary>
        /// Every test upgrade costs 100; only the level and waiting time vary.
        /// </summary>
        private static T Upgrade<T>(int level, int waitingMinutes) where T : Upgrade, new()
        {
            return new T {Level = level, Price = new Money(100), WaitingTime = TimeSpan.FromMinutes(waitingMinutes)};
        }

        [Fact]
        public void StartedUpgradeWaitsThenUpdateFinishesItWithAnalyticsAndSound()
        {
            var upgrade = Upgrade<WheelCountUpgrade>(2, 10);
            var started = 0;
            UpgradeFinishedEventArgs finished = null;
            var stateDuringFinish = UpgradeState.Ready;
            var wheelsDuringFinish = 0;
            upgrade.UpgradingStarted += (s, e) => started++;
            // The handler copies the state and wheel count when the event fires, showing the
            // levels are already applied while the state is still Upgrading; it becomes Ready only
            // after the handlers run.
            upgrade.UpgradingFinished += (s, e) => { finished = e; stateDuringFinish = upgrade.State; wheelsDuringFinish = _levels.MaxWheelCount; };

            // Started four minutes ago with a ten-minute wait, so about six minutes remain after
            // Update and nothing finishes yet.
            upgrade.StartUpgrading(_levels, DateTime.UtcNow.AddMinutes(-4));
            upgrade.Update();

            Assert.Equal(1, started);
            Assert.Equal(UpgradeState.Upgrading, upgrade.State);
            Assert.InRange(upgrade.RemainingTime, TimeSpan.FromMinutes(5.9), TimeSpan.FromMinutes(6));
            Assert.Null(finished);

            // Shortening the wait to three minutes makes the four elapsed minutes enough, so the
            // next Update completes the upgrade and remaining time drops to zero.
            upgrade.WaitingTime = TimeSpan.FromMinutes(3);
            upgrade.Update();

            Assert.Equal(TimeSpan.Zero, upgrade.RemainingTime);
            Assert.Equal(UpgradeState.Ready, upgrade.State);
            Assert.True(finished.IsSoundEnabled);
            Assert.Equal(UpgradeState.Upgrading, stateDuringFinish);
            Assert.Equal(3, wheelsDuringFinish);
            // The progression event names the component type and the upgrade level.
            Assert.Equal(new[] {"Complete:Component upgrade:Wheel:2"}, GameAnalytics.ProgressionEvents);
        }

        [Fact]
        public void SkipWaitingFinishesOnlyARunningUpgradeOnce()
        {
            var upgrade = Upgrade<SpringCountUpgrade>(1, 60);
            // Skipping before starting changes nothing: the spring count stays at its start value
            // of 2.
            upgrade.SkipWaiting();
            Assert.Equal(2, _levels.MaxSpringCount);
            Assert.Equal(TimeSpan.Zero, upgrade.RemainingTime);

            upgrade.StartUpgrading(_levels);
            upgrade.SkipWaiting();
            // The repeated skip has no effect: the count rises only once, to 3, and a single event
            // is recorded.
            upgrade.SkipWaiting();

            Assert.Equal(3, _levels.MaxSpringCount);
            Assert.Equal(UpgradeState.Ready, upgrade.State);
            Assert.Equal(new[] {"Complete:Component upgrade:Spring:1"}, GameAnalytics.ProgressionEvents);
        }

        [Fact]
        public void UpgradeImmediatelySendsNoAnalyticsAndNoSound()
        {
            var upgrade = Upgrade<RocketThrustUpgrade>(1, 30);
            UpgradeFinishedEventArgs finished = null;
            upgrade.UpgradingFinished += (s, e) => finished = e;

            // Applies the level at once and raises the finished event with sound off, without
            // recording analytics.
            upgrade.UpgradeImmediately(_levels);

            Assert.Equal(1, _levels.RocketThrustLevel);
            Assert.False(finished.IsSoundEnabled);
            Assert.Empty(GameAnalytics.ProgressionEvents);
        }

        [Fact]
        public void ExecuteMultipleUpgradesAtOnceAppliesEachTypesEffectSilently()
        {
            var wheelImageChanges = 0;
            _levels.WheelImageChanged += (s, e) => wheelImageChanges++;
            var upgrades = new Upgrade[]
            {
                new WheelCountUpgrade(), new WheelGripUpgrade(), new MotorPowerUpgrade(), new SpringCountUpgrade(),
                new RocketCountUpgrade(), new RocketThrustUpgrade(), new RocketFuelUpgrade()
            };
            var finished = 0;
            foreach (var upgrade in upgrades)
            {
                upgrade.UpgradingFinished += (s, e) => finished++;
                // Applying two levels per type leaves each upgrade Ready without raising
                // UpgradingFinished.
                upgrade.ExecuteMultipleUpgradesAtOnce(_levels, 2);
                Assert.Equal(UpgradeState.Ready, upgrade.State);
            }
            // A count of zero changes neither the wheel count nor the image-change count checked
            // below.
            new WheelCountUpgrade().ExecuteMultipleUpgradesAtOnce(_levels, 0);

            Assert.Equal(4, _levels.MaxWheelCount);
            Assert.Equal(0.54f, _levels.WheelGrip, 3);
            Assert.Equal(1.8f, _levels.MotorTotalTorque, 3);
            Assert.Equal(2, _levels.MotorPowerLevel);
            Assert.Equal(4, _levels.MaxSpringCount);
            Assert.Equal(2, _levels.MaxRocketCount);
            Assert.Equal(8f, _levels.RocketThrustPower);
            Assert.Equal(2, _levels.RocketThrustLevel);
            Assert.Equal(2.5f, _levels.RocketBurnTime);
            // Two image changes are expected across the whole loop plus the zero-count call.
            Assert.Equal(2, wheelImageChanges);
            Assert.Equal(0, finished);
            Assert.Empty(GameAnalytics.ProgressionEvents);
        }

        [Fact]
        public void CollectionGivesTheNextLevelUntilFullyUpgraded()
        {
            // Two grip levels: the next upgrade follows the level set on the collection, and past
            // the last level it is null and the collection counts as fully upgraded.
            var collection = new UpgradeCollection(new List<Upgrade> {Upgrade<WheelGripUpgrade>(1, 1), Upgrade<WheelGripUpgrade>(2, 1)});

            Assert.Equal(1, collection.NextUpgrade.Level);
            Assert.Equal(1, collection.UpgradeTypeIndex);
            Assert.True(collection.IsLeveled);
            collection.SetLevelOfCurrentUpgrade(2);
            Assert.Equal(2, collection.NextUpgrade.Level);
            Assert.False(collection.IsFullyUpgraded);
            // Level 3 is beyond the last entry, which is level 2.
            collection.SetLevelOfCurrentUpgrade(3);
            Assert.Null(collection.NextUpgrade);
            Assert.True(collection.IsFullyUpgraded);
        }

        [Fact]
        public void ColumnsNameTheirImagesAndCountersAndTheShopFlattensThem()
        {
            var wheelCollection = new UpgradeCollection(new List<Upgrade> {Upgrade<WheelCountUpgrade>(1, 1), Upgrade<WheelCountUpgrade>(2, 1)});
            var gripCollection = new UpgradeCollection(new List<Upgrade> {Upgrade<WheelGripUpgrade>(1, 1)});
            var rocketCollection = new UpgradeCollection(new List<Upgrade> {Upgrade<RocketFuelUpgrade>(1, 1)});
            var wheels = new WheelUpgradesColumn(new List<UpgradeCollection> {wheelCollection, gripCollection});
            var springs = new SpringUpgradesColumn(new List<UpgradeCollection>());
            var rockets = new RocketUpgradesColumn(new List<UpgradeCollection> {rocketCollection});
            // These levels feed the columns: the wheel image carries the motor power level
            // (Wheel_2), the rocket image the thrust level (Rocket_3) and the rocket counter the
            // MaxRocketCount of 1; the spring image has no suffix.
            _levels.MotorPowerLevel = 2;
            _levels.RocketThrustLevel = 3;
            _levels.MaxRocketCount = 1;

            Assert.Equal("Wheel_2", wheels.GetImageName(_levels));
            Assert.Equal("Spring", springs.GetImageName(_levels));
            Assert.Equal("Rocket_3", rockets.GetImageName(_levels));
            Assert.Equal(new[] {2, 2, 1}, new[] {wheels.GetCounterValue(_levels), springs.GetCounterValue(_levels), rockets.GetCounterValue(_levels)});
            Assert.True(wheels.HasCounter && springs.HasCounter && rockets.HasCounter);

            // The shop lists collections column by column, then each collection's upgrades in list
            // order; the empty spring column adds nothing.
            var shop = new RoverShop(new List<UpgradeColumn> {wheels, springs, rockets});

            Assert.Equal(new[] {wheelCollection, gripCollection, rocketCollection}, shop.GetAllUpgradeCollections());
            Assert.Equal(new Upgrade[] {wheelCollection.Upgrades[0], wheelCollection.Upgrades[1], gripCollection.Upgrades[0], rocketCollection.Upgrades[0]},
                shop.GetAllUpgrades());
        }
    }
}
