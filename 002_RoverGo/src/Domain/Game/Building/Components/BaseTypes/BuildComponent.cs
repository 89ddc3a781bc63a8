using System;
using System.Collections.Generic;
using System.Linq;
using RoverGo.Domain.Game.Building.Components.Events;

namespace RoverGo.Domain.Game.Building.Components.BaseTypes
{
    /// <summary>
    /// A part of the rover under construction. It keeps which other parts it collides with,
    /// leaving out the parts and part types it ignores.
    /// </summary>
    public class BuildComponent
    {
        private readonly HashSet<BuildComponent> _collidingComponents = new HashSet<BuildComponent>();
        private readonly HashSet<BuildComponent> _ignoredComponents = new HashSet<BuildComponent>();
        private readonly List<Type> _ignoredTypes = new List<Type>();
        private bool _isVisible = true;

        public event EventHandler<ComponentRequiresRedrawEventArgs> RequiresRedrawing = delegate { };
        public event EventHandler CollisionsChanged = delegate { };

        /// <summary>
        /// A hidden part stays in the build; setting this asks for it to be drawn again.
        /// </summary>
        public bool IsVisible
        {
            get => _isVisible;
            set
            {
                _isVisible = value;
                RaiseRequiresRedrawing(new ComponentRequiresRedrawEventArgs {RenderingChanged = true});
            }
        }

        public int Layer { get; set; }

        public bool IsCollidingWithAnotherComponent()
        {
            return _collidingComponents.Any();
        }

        public void IgnoreCollisionWith(BuildComponent component)
        {
            _ignoredComponents.Add(component);
        }

        /// <summary>
        /// Covers the subclasses of T too.
        /// </summary>
        public void IgnoreCollisionWithType<T>() where T : BuildComponent
        {
            _ignoredTypes.Add(typeof(T));
        }

        public void AddCollision(BuildComponent other)
        {
            if (!IsIgnoring(other) && _collidingComponents.Add(other))
            {
                CollisionsChanged(this, EventArgs.Empty);
            }
        }

        public void RemoveCollision(BuildComponent other)
        {
            if (_collidingComponents.Remove(other))
            {
                CollisionsChanged(this, EventArgs.Empty);
            }
        }

        protected void RaiseRequiresRedrawing(ComponentRequiresRedrawEventArgs args)
        {
            RequiresRedrawing(this, args);
        }

        /// <summary>
        /// This part moves with the given one, so its position changes are passed on.
        /// </summary>
        protected void FollowPositionOf(BuildComponent component)
        {
            component.RequiresRedrawing += (sender, args) =>
            {
                if (args.PositionIsChanged)
                {
                    RaiseRequiresRedrawing(new ComponentRequiresRedrawEventArgs {PositionIsChanged = true});
                }
            };
        }

        private bool IsIgnoring(BuildComponent other)
        {
            return _ignoredComponents.Contains(other) || _ignoredTypes.Any(t => t.IsInstanceOfType(other));
        }
    }
}
