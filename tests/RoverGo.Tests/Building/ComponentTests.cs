/*
 * Checks the part classes alone: a BuildComponentFactory built on the level, spring and material
 * holders makes the parts. The tests read positions, which pairs count as colliding, when a
 * temporary connection is in a valid place and which parts redraw. Collisions are added by hand
 * through AddCollision.
 */
using System.Collections.Generic;
using System.Linq;
using RoverGo.CoreObjects.Players;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Building.Components.Events;
using RoverGo.Domain.Game.Building.CountLimits;
using RoverGo.Domain.Game.Building.Creating.Common;
using RoverGo.Domain.Game.Building.Creating.PivotConnections;
using RoverGo.Domain.Game.Building.Positioning;
using RoverGo.Domain.Game.Maths;
using Xunit;

namespace RoverGo.Tests.Building
{
    public class ComponentTests
    {
        /// <summary>
        /// The spring test below needs the start state to allow two springs.
        /// </summary>
        private readonly ComponentLevels _levels = ComponentLevels.CreateStartStateLevels();
        private readonly SpringCountHolder _springs;
        private readonly PivotConnectionMaterialHolder _material = new PivotConnectionMaterialHolder();
        private readonly BuildComponentFactory _factory;

        public ComponentTests()
        {
            _springs = new SpringCountHolder(_levels);
            // The factory shares _material and _springs, so changing either changes what it makes
            // next.
            _factory = new BuildComponentFactory(new MarvinPivotPositionProvider(), _material, _springs);
        }

        /// <summary>
        /// Adds the collision, reads the result and removes it again, so each check starts from no
        /// collisions and one check does not leak into the next.
        /// </summary>
        private static bool Collides(BuildComponent component, BuildComponent other)
        {
            component.AddCollision(other);
            var colliding = component.IsCollidingWithAnotherComponent();
            component.RemoveCollision(other);
            return colliding;
        }

        [Fact]
        public void MarvinComesWithItsPivotsAroundItsPosition()
        {
            // The body comes first, with four body pivots; one lies below-left and one above-right
            // of (0.5, 0.5).
            var parts = _factory.CreateMarvin(new Vector(0.5, 0.5)).GetMarvinWithPivots();

            var marvin = Assert.IsType<Marvin>(parts[0]);
            Assert.Equal(new Vector(0.5, 0.5), marvin.Position);
            Assert.Equal(4, parts.Count(p => p is MarvinPivot));
            Assert.Contains(parts.OfType<MarvinPivot>(), p => p.Position.X < 0.5 && p.Position.Y < 0.5);
            Assert.Contains(parts.OfType<MarvinPivot>(), p => p.Position.X > 0.5 && p.Position.Y > 0.5);
            // The body ignores wheels but not pivots; a body pivot ignores pivots and other body
            // pivots but collides with a bar.
            Assert.False(Collides(marvin, new Wheel(new Pivot())));
            Assert.True(Collides(marvin, new Pivot()));
            Assert.False(Collides(parts[1], new Pivot()));
            Assert.False(Collides(parts[1], parts[2]));
            Assert.True(Collides(parts[1], new SteelBar(new Pivot(), new Pivot())));
        }

        [Fact]
        public void PartsIgnoreWhatTheyTouchByDesign()
        {
            var pivot = _factory.CreatePivot(new Vector(1, 2));
            var other = _factory.CreatePivot(new Vector(1, 3));
            var bar = (SteelBar)_factory.CreatePivotConnectionWithCurrentMaterial(pivot, other);
            _material.SetSelectedMaterial(ConnectionMaterial.Spring);
            var spring = _factory.CreatePivotConnectionWithCurrentMaterial(pivot, other);
            // 0.25 along the bar from (1, 2) to (1, 3) gives (1, 2.25).
            var rocket = _factory.CreateRocket(bar, 0.25f);

            Assert.Equal(new Vector(1, 2), pivot.Position);
            Assert.IsType<SpringBar>(spring);
            // A pivot ignores other pivots, body pivots and wheels; a bar ignores its own pivots
            // and its own rocket, yet a spring between the same pivots collides with that rocket.
            Assert.False(Collides(pivot, other) || Collides(pivot, new MarvinPivot()) || Collides(pivot, new Wheel(other)));
            Assert.True(Collides(pivot, new SteelBar(new Pivot(), new Pivot())));
            Assert.False(Collides(bar, pivot) || Collides(pivot, bar) || Collides(bar, rocket) || Collides(rocket, bar));
            Assert.True(Collides(bar, new Pivot()));
            Assert.True(Collides(spring, rocket));
            Assert.Equal(new Vector(1, 2.25), rocket.Position);
            Assert.Equal(new Vector(3, 4), _factory.CreateTemporaryRocket(new Vector(3, 4)).Position);
            Assert.Equal(new Vector(3, 4), _factory.CreateTemporaryWheel(new Vector(3, 4)).Position);
            Assert.Throws<System.ArgumentOutOfRangeException>(() => _factory.CreatePivotConnection(pivot, other, (ConnectionMaterial)7));
        }

        [Fact]
        public void TemporaryConnectionIsValidWhileNeitherPartCollides()
        {
            var source = _factory.CreatePivot(new Vector(0, 0));
            var constructed = _factory.CreatePivot(new Vector(1, 0));
            var bar = _factory.CreatePivotConnectionWithCurrentMaterial(source, constructed);
            var temporary = _factory.CreateTemporaryPivotConnection(constructed, bar);
            var redraws = new List<ComponentRequiresRedrawEventArgs>();
            temporary.RequiresRedrawing += (s, e) => redraws.Add(e);
            var obstacle = new SteelBar(new Pivot(), new Pivot());

            Assert.True(temporary.IsInValidPlace);
            bar.AddCollision(obstacle);
            Assert.False(temporary.IsInValidPlace);
            bar.RemoveCollision(obstacle);
            constructed.AddCollision(obstacle);
            Assert.False(temporary.IsInValidPlace);
            constructed.RemoveCollision(obstacle);
            constructed.AddCollision(source);
            Assert.True(temporary.IsInValidPlace);
            // Four of the collision changes flip validity, and each flip raises a redraw with
            // RenderingChanged; the pivot touching its source pivot flips nothing, since pivots
            // ignore pivots.
            Assert.Equal(4, redraws.Count(r => r.RenderingChanged));
        }

        [Fact]
        public void SpringPreviewIsAlwaysInvalidWithoutSprings()
        {
            _material.SetSelectedMaterial(ConnectionMaterial.Spring);
            var source = _factory.CreatePivot(new Vector(0, 0));
            var constructed = _factory.CreatePivot(new Vector(1, 0));
            // The start state allows two springs: with one used, a spring preview is valid; with
            // both used, it is invalid though nothing collides.
            _springs.SetUsedSpringsCount(1);
            Assert.True(_factory.CreateTemporaryPivotConnection(constructed, _factory.CreatePivotConnectionWithCurrentMaterial(source, constructed)).IsInValidPlace);

            _springs.SetUsedSpringsCount(2);

            Assert.False(_factory.CreateTemporaryPivotConnection(constructed, _factory.CreatePivotConnectionWithCurrentMaterial(source, constructed)).IsInValidPlace);
        }

        [Fact]
        public void PartsOnAPivotRedrawWhenItMoves()
        {
            var pivot = new Pivot();
            var other = new Pivot();
            var bar = new SteelBar(pivot, other);
            var redrawn = new List<object>();
            var wheel = new Wheel(pivot);
            wheel.RequiresRedrawing += (s, e) => redrawn.Add(s);
            bar.RequiresRedrawing += (s, e) => redrawn.Add(s);
            new Rocket(bar, 0.5f).RequiresRedrawing += (s, e) => redrawn.Add(s);

            // Hiding the pivot raises no redraw on the parts; moving it raises three among the
            // wheel, the bar and the rocket, though the pivot is hidden.
            pivot.IsVisible = false;
            Assert.Empty(redrawn);
            pivot.Position = new Vector(2, 0);

            Assert.Equal(3, redrawn.Count);
            Assert.Contains(wheel, redrawn);
            // The bar's start follows the moved pivot.
            Assert.Equal(new Vector(2, 0), bar.StartPosition);
        }
    }
}
