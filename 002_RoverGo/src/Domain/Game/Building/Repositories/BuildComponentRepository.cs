using System;
using System.Collections.Generic;
using System.Linq;
using RoverGo.Domain.Game.Building.Components;
using RoverGo.Domain.Game.Building.Components.BaseTypes;
using RoverGo.Domain.Game.Maths;

namespace RoverGo.Domain.Game.Building.Repositories
{
    /// <summary>
    /// Holds every part of the rover under construction and tells when one is added or removed.
    /// </summary>
    public class BuildComponentRepository : IRemoveComponent
    {
        private readonly List<BuildComponent> _components = new List<BuildComponent>();

        public event EventHandler<BuildComponent> ComponentAdded = delegate { };
        public event EventHandler<BuildComponent> ComponentRemoved = delegate { };

        public void AddComponent(BuildComponent component)
        {
            _components.Add(component);
            ComponentAdded(this, component);
        }

        /// <summary>
        /// Removing a part that is not here does nothing. A pivot takes the bars and wheels on it
        /// along, and a steel bar its rockets. Parts are built outward from the body, so a pivot
        /// that no longer reaches a body pivot through bars goes too, with what is on it.
        /// </summary>
        public void RemoveComponent(BuildComponent component)
        {
            RemoveWithDependents(component);
            var reached = new HashSet<Pivot>(_components.OfType<MarvinPivot>());
            var bars = _components.OfType<PivotConnection>().ToList();
            PivotConnection joinedBar;
            while ((joinedBar = bars.FirstOrDefault(b => reached.Contains(b.StartComponent) || reached.Contains(b.EndComponent))) != null)
            {
                bars.Remove(joinedBar);
                reached.Add(joinedBar.StartComponent);
                reached.Add(joinedBar.EndComponent);
            }
            _components.OfType<Pivot>().Where(p => !reached.Contains(p)).ToList().ForEach(RemoveWithDependents);
        }

        private void RemoveWithDependents(BuildComponent component)
        {
            if (!_components.Remove(component))
            {
                return;
            }
            ComponentRemoved(this, component);

            var dependentComponents = _components.Where(c =>
                c is PivotConnection connection && (connection.StartComponent == component || connection.EndComponent == component) ||
                c is Wheel wheel && wheel.AttachedPivot == component ||
                c is Rocket rocket && rocket.Bar == component).ToList();
            dependentComponents.ForEach(RemoveWithDependents);
        }

        public void ReplaceAllComponents(IEnumerable<BuildComponent> components)
        {
            _components.ToList().ForEach(RemoveComponent);
            foreach (var component in components)
            {
                AddComponent(component);
            }
        }

        public IEnumerable<BuildComponent> GetAllComponents()
        {
            return _components.ToList();
        }

        public IEnumerable<Wheel> GetAllWheels()
        {
            return _components.OfType<Wheel>().ToList();
        }

        public SteelBar GetSteelBarNearestToPositionOrNull(Vector position)
        {
            return _components.OfType<SteelBar>()
                .OrderBy(bar => (Vector.Lerp(bar.StartPosition, bar.EndPosition, GetRocketPositionPhase(bar, position)) - position).Length)
                .FirstOrDefault();
        }

        /// <summary>
        /// The position projected onto the bar: 0 at its start, 1 at its end, clamped to the bar.
        /// Any bar will do.
        /// </summary>
        public static float GetRocketPositionPhase(PivotConnection bar, Vector position)
        {
            var along = bar.EndPosition - bar.StartPosition;
            var fromStart = position - bar.StartPosition;
            var lengthSquared = along.X * along.X + along.Y * along.Y;
            if (lengthSquared == 0)
            {
                return 0f;
            }
            var phase = (fromStart.X * along.X + fromStart.Y * along.Y) / lengthSquared;
            return (float)Math.Max(0, Math.Min(1, phase));
        }
    }
}
