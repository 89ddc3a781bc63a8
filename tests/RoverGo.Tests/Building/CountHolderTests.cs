/*
 * Checks the wheel, spring and rocket count holders on their own. Each starts from the limits in
 * ComponentLevels, counts down on creation and up on removal, and raises events when a count or an
 * image changes. CountLimitInitializer is checked to recount from the parts in a repository.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Repositories;
using Xunit;

namespace RoverGo.Tests.Building
{
    public class CountHolderTests
    {
        private readonly ComponentLevels _levels = ComponentLevels.CreateStartStateLevels();

        [Fact]
        public void HoldersCountWhatIsLeftAndTellEveryChange()
        {
            var wheels = new WheelCountHolder(_levels);
            var springs = new SpringCountHolder(_levels);
            var rockets = new RocketCountHolder(_levels);
            var raised = new List<string>();
            wheels.WheelCountChanged += (s, e) => raised.Add("wheels");
            wheels.WheelImageChanged += (s, e) => raised.Add("wheelImage");
            springs.SpringCountChanged += (s, e) => raised.Add("springs");
            rockets.RocketCountChanged += (s, e) => raised.Add("rockets");
            rockets.RocketImageChanged += (s, e) => raised.Add("rocketImage");

            // The start state allows two wheels and two springs: 2 - 3 + 1 leaves 0 wheels, and 2
            // - 1 + 1 leaves 2 springs; raising the rocket limit to 2 after one creation leaves 1.
            wheels.WheelCreated();
            wheels.WheelCreated();
            wheels.WheelCreated();
            wheels.WheelRemoved();
            springs.SpringCreated();
            springs.SpringRemoved();
            rockets.RocketCreated();
            _levels.MaxRocketCount = 2;
            // The level changes raise count and image events in the order they are made, as the
            // expected list shows.
            _levels.MotorPowerLevel = 1;
            _levels.RocketThrustLevel = 2;

            Assert.Equal(0, wheels.RemainingWheels);
            Assert.Equal(2, springs.RemainingSprings);
            Assert.Equal(1, rockets.RemainingRockets);
            // Image paths end with the level number.
            Assert.Equal("Images/RoverShop/Wheel_1", wheels.WheelImage);
            Assert.Equal("Images/RoverShop/Rocket_2", rockets.RocketImage);
            Assert.Equal(new[] {"wheels", "wheels", "wheels", "wheels", "springs", "springs", "rockets", "rockets", "wheelImage", "rocketImage"}, raised);

            // Nothing stops a count going below zero.
            wheels.WheelCreated();
            Assert.Equal(-1, wheels.RemainingWheels);
        }

        [Fact]
        public void InitializerResyncsTheCountsWithTheRepository()
        {
            var wheels = new WheelCountHolder(_levels);
            var springs = new SpringCountHolder(_levels);
            // Set before the rocket holder is made, so the holder starts with 3 and the handler
            // added later sees only the initializer's change.
            _levels.MaxRocketCount = 3;
            var rockets = new RocketCountHolder(_levels);
            wheels.WheelCreated();
            springs.SpringCreated();
            springs.SpringCreated();
            var repository = new BuildComponentRepository();
            var first = new Pivot();
            var second = new Pivot();
            var steelBar = new SteelBar(first, second);
            repository.AddComponent(steelBar);
            repository.AddComponent(new SpringBar(first, second));
            repository.AddComponent(new Wheel(first));
            repository.AddComponent(new Wheel(second));
            repository.AddComponent(new Rocket(steelBar, 0.5f));
            var rocketEvents = 0;
            rockets.RocketCountChanged += (s, e) => rocketEvents++;

            // The earlier creations are replaced, not added to: two wheels in the repository leave
            // 2 - 2 = 0, one spring leaves 1, and one rocket leaves 3 - 1 = 2.
            new CountLimitInitializer(repository, wheels, springs, rockets).InitializeCountsAccordingCurrentStateOfComponentRepository();

            Assert.Equal(0, wheels.RemainingWheels);
            Assert.Equal(1, springs.RemainingSprings);
            Assert.Equal(2, rockets.RemainingRockets);
            Assert.Equal(1, rocketEvents);
        }
    }
}
