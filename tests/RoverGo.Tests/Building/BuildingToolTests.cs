/*
 * Drives a fresh Workshop the way a finger would: press, move and release sessions draw bars from
 * pivots, snap rockets onto bars and wheels onto pivots, and select and remove parts. Each test
 * then checks the visible parts, the counts left and the sounds played. The Skip(4) and minus-4
 * counts take the body's four pivots to come first in the repository.
 */
using System.Linq;
using RoverGo.App.Game.UI;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Domain.Game.Building.Input;
using RoverGo.Domain.Game.Maths;
using Xunit;

namespace RoverGo.Tests.Building
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets its own Workshop.
    /// </summary>
    public class BuildingToolTests
    {
        // The body stands at (0.5, 0.5) with pivots at (0.42, 0.46), (0.58, 0.46), (0.42, 0.54)
        // and (0.58, 0.54).
        private readonly Workshop _workshop = new Workshop();

        [Fact]
        public void BarDraggedFromAPivotIsKeptOnlyWhereValid()
        {
            // The small move makes no connection yet; the far move then ends in a steel bar, the
            // default material, which the release keeps.
            var session = _workshop.Press(0.42, 0.46);
            session.MoveTo(new Vector(0.421, 0.461));
            Assert.Empty(_workshop.Repository.GetAllComponents().OfType<PivotConnection>());
            session.MoveTo(new Vector(0.42, 0.2));
            session.ReleaseManually();
            // A finger that trembles on a pivot only selects it.
            _workshop.Drag(0.42, 0.2, 0.421, 0.201);
            _workshop.Material.SetSelectedMaterial(ConnectionMaterial.Spring);
            _workshop.Drag(0.42, 0.2, 0.6, 0.2);

            // The spring used one of the start state's two springs; there are only two sounds,
            // since the trembling drag built nothing.
            Assert.Equal(new Vector(0.42, 0.2), _workshop.All<SteelBar>().Single().EndPosition);
            Assert.Equal(new Vector(0.6, 0.2), _workshop.All<SpringBar>().Single().EndPosition);
            Assert.Equal(1, _workshop.Springs.RemainingSprings);
            Assert.Equal(new[] {"Pivot", "Pivot"}, _workshop.PlayedSounds);

            session = _workshop.Press(0.6, 0.2);
            session.MoveTo(new Vector(0.8, 0.2));
            // The only hidden spring bar is the one being dragged; a collision with the steel bar
            // makes this release drop it.
            _workshop.Repository.GetAllComponents().OfType<SpringBar>().Single(b => !b.IsVisible).AddCollision(_workshop.All<SteelBar>()[0]);
            session.ReleaseManually();
            // With the limit at 1 and one spring used, the next spring drag is refused too.
            _workshop.Levels.MaxSpringCount = 1;
            _workshop.Drag(0.6, 0.2, 0.6, 0.05);
            _workshop.Press(0.42, 0.2).ReleaseManually();

            Assert.Equal(2, _workshop.All<Pivot>().Length - 4);
            Assert.Single(_workshop.All<SpringBar>());
            // This count includes hidden parts, so the refused bars were removed, not kept hidden.
            Assert.Equal(2, _workshop.Repository.GetAllComponents().Count(c => c is PivotConnection));
            Assert.Equal(0, _workshop.Springs.RemainingSprings);
        }

        [Fact]
        public void RocketSnapsOntoASteelBarAndKeepsItsDistance()
        {
            _workshop.Drag(0.42, 0.46, 0.42, 0.2);
            _workshop.Levels.MaxRocketCount = 2;
            var bar = _workshop.All<SteelBar>().Single();

            // (0.44, 0.3) is 0.02 off the bar and snaps to x 0.42; while it is held, the rocket is
            // already visible and the bar's outline is on.
            var first = PlaceRocket(0.44, 0.3, b => Assert.True(_workshop.Registery.GetGameObject(bar).transform.GetChild(0).GetComponent<Outline>().enabled));
            // These are refused: the first is 0.02 along the bar from the first rocket, the second
            // is 0.18 from the bar, and the last comes after the second rocket, over the limit of
            // 2.
            var tooClose = PlaceRocket(0.44, 0.32);
            var farAway = PlaceRocket(0.6, 0.3);
            var second = PlaceRocket(0.41, 0.4);
            var noneLeft = PlaceRocket(0.41, 0.25);

            Assert.Equal((0.42, 0.3), (first.Position.X, System.Math.Round(first.Position.Y, 3)));
            Assert.Null(tooClose);
            Assert.Null(farAway);
            Assert.Equal((0.42, 0.4), (second.Position.X, System.Math.Round(second.Position.Y, 3)));
            Assert.Null(noneLeft);
            Assert.Equal(2, _workshop.All<Rocket>().Length);
            Assert.Empty(_workshop.All<TemporaryRocket>());
            Assert.Equal(0, _workshop.Rockets.RemainingRockets);
            Assert.Equal(2, _workshop.PlayedSounds.Count(s => s == "Rocket"));
            Assert.DoesNotContain(_workshop.Registery.GetAllBuildComponentGameObjects(), o => o.transform.GetChild(0).GetComponent<Outline>().enabled);
        }

        private Rocket PlaceRocket(double x, double y, System.Action<Rocket> whileSnapped = null)
        {
            // Starting at (0.9, 0.9), away from every part, lets only the move decide; null means
            // no new visible rocket appeared during the move.
            var session = new PressingSession(new Vector(0.9, 0.9));
            _workshop.RocketBuilders.CreateBuilder().StartCreatingNewRocketToCurrentInputPosition(session);
            var before = _workshop.All<Rocket>();
            session.MoveTo(new Vector(x, y));
            var snapped = _workshop.All<Rocket>().Except(before).SingleOrDefault();
            whileSnapped?.Invoke(snapped);
            session.ReleaseManually();
            return snapped;
        }

        [Fact]
        public void WheelSnapsOntoAFreePivotAndIsCounted()
        {
            // Expected: the first drop takes (0.42, 0.46), the repeat finds it taken, (0.7, 0.7)
            // is near no pivot, (0.57, 0.45) takes (0.58, 0.46), and the last is refused because
            // both start wheels are used.
            foreach (var (x, y) in new[] {(0.43, 0.47), (0.43, 0.47), (0.7, 0.7), (0.57, 0.45), (0.42, 0.54)})
            {
                var session = new PressingSession(new Vector(0.9, 0.9));
                _workshop.WheelBuilder.StartCreatingNewWheelToCurrentInputPosition(session);
                session.MoveTo(new Vector(x, y));
                session.ReleaseManually();
            }

            Assert.Equal(new[] {new Vector(0.42, 0.46), new Vector(0.58, 0.46)}, _workshop.All<Wheel>().Select(w => w.AttachedPivot.Position));
            Assert.Empty(_workshop.All<TemporaryWheel>());
            Assert.Equal(0, _workshop.Wheels.RemainingWheels);
            Assert.Equal(new[] {"Wheel", "Wheel"}, _workshop.PlayedSounds);
        }

        [Fact]
        public void RemovingAPartTakesWhatHangsOnItAndTheCountsFollow()
        {
            _workshop.Levels.MaxRocketCount = 1;
            // This builds a steel bar to a new pivot at (0.3, 0.3), a spring from there to (0.2,
            // 0.3) and a steel bar from (0.58, 0.46) to (0.7, 0.3); the wheel then goes on (0.3,
            // 0.3) and the rocket on that bar's midpoint, (0.64, 0.38).
            _workshop.Drag(0.42, 0.46, 0.3, 0.3);
            _workshop.Material.SetSelectedMaterial(ConnectionMaterial.Spring);
            _workshop.Drag(0.3, 0.3, 0.2, 0.3);
            _workshop.Material.SetSelectedMaterial(ConnectionMaterial.Steel);
            _workshop.Drag(0.58, 0.46, 0.7, 0.3);
            var session = new PressingSession(new Vector(0.9, 0.9));
            _workshop.WheelBuilder.StartCreatingNewWheelToCurrentInputPosition(session);
            session.MoveTo(new Vector(0.3, 0.3));
            session.ReleaseManually();
            session = new PressingSession(new Vector(0.9, 0.9));
            _workshop.RocketBuilders.CreateBuilder().StartCreatingNewRocketToCurrentInputPosition(session);
            session.MoveTo(new Vector(0.64, 0.38));
            session.ReleaseManually();
            Assert.Equal(new[] {1, 1, 0}, new[] {_workshop.Wheels.RemainingWheels, _workshop.Springs.RemainingSprings, _workshop.Rockets.RemainingRockets});

            // Two removals must clear every added part: the one at (0.3, 0.3) with what hangs on
            // it, then the bar at (0.61, 0.42) with its rocket.
            _workshop.Press(0.3, 0.3).ReleaseManually();
            _workshop.Strategy.RemoveSelectedComponent();
            _workshop.Press(0.65, 0.37).ReleaseManually();
            Assert.IsType<Rocket>(_workshop.Strategy.SelectedComponent);
            _workshop.Press(0.61, 0.42).ReleaseManually();
            _workshop.Strategy.RemoveSelectedComponent();

            Assert.Empty(_workshop.All<PivotConnection>());
            Assert.Empty(_workshop.All<Wheel>());
            Assert.Empty(_workshop.All<Rocket>());
            // The pivots cut off from the body went too.
            Assert.All(_workshop.Repository.GetAllComponents().OfType<Pivot>(), p => Assert.IsType<MarvinPivot>(p));
            // One sound plays per removal, not per part.
            Assert.Equal(new[] {2, 2, 1}, new[] {_workshop.Wheels.RemainingWheels, _workshop.Springs.RemainingSprings, _workshop.Rockets.RemainingRockets});
            Assert.Equal(2, _workshop.PlayedSounds.Count(s => s == "Removed"));

            // The body and its pivots can be selected but not removed; the count of 5 is the body
            // and its four pivots.
            foreach (var (x, y) in new[] {(0.5, 0.5), (0.58, 0.54)})
            {
                _workshop.Press(x, y).ReleaseManually();
                Assert.False(_workshop.Strategy.SelectedComponentIsRemovable);
                _workshop.Strategy.RemoveSelectedComponent();
            }
            _workshop.Press(0.9, 0.9).ReleaseManually();
            Assert.Null(_workshop.Strategy.SelectedComponent);
            Assert.Equal(5, _workshop.Repository.GetAllComponents().Count(c => c is Marvin || c is MarvinPivot));
        }

        [Fact]
        public void WithTheGridOnADraggedPivotLandsOnTheGrid()
        {
            _workshop.Grid.IsEnabled = true;
            // (0.333, 0.217) lands on (0.35, 0.2), the nearest multiple of 0.05 on each axis: 6.66
            // steps round to 7 and 4.34 to 4.
            _workshop.Drag(0.42, 0.46, 0.333, 0.217);
            _workshop.Grid.IsEnabled = false;
            _workshop.Drag(0.58, 0.46, 0.666, 0.217);

            Assert.Equal(new[] {new Vector(0.35, 0.2), new Vector(0.666, 0.217)}, _workshop.All<Pivot>().Skip(4).Select(p => p.Position));
        }
    }
}
