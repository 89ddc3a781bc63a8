/*
 * Tracks how many rockets have been placed against the maximum allowed by the player's component
 * levels. It also builds a shop image path from the thrust level. Counts change through create and
 * remove calls or a bulk set. Each of these, and any change of the maximum in the levels, raises
 * RocketCountChanged.
 */
using System;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Domain.Game.Building.CountLimits
{
    public class RocketCountHolder
    {
        private readonly ComponentLevels _componentLevels;
        private int _usedRockets;

        public RocketCountHolder(ComponentLevels componentLevels)
        {
            _componentLevels = componentLevels;
            _componentLevels.MaxRocketCountChanged += (o, e) => RaiseRocketCountChanged();
            _componentLevels.RocketImageChanged += (o, e) => RaiseRocketImageChanged();
        }

        /// <summary>
        /// Initialized with empty delegates so raising never needs a null check.
        /// </summary>
        public virtual event EventHandler RocketCountChanged = delegate { };
        public virtual event EventHandler RocketImageChanged = delegate { };

        /// <summary>
        /// The difference is not clamped: a maximum of 3 with 4 used rockets gives -1, and callers
        /// compare against zero.
        /// </summary>
        public virtual int RemainingRockets => _componentLevels.MaxRocketCount - _usedRockets;

        public virtual string RocketImage =>
            $"Images/RoverShop/Rocket_{_componentLevels.RocketThrustLevel}";

        public virtual void RocketCreated()
        {
            _usedRockets++;
            RaiseRocketCountChanged();
        }

        public virtual void RocketRemoved()
        {
            // Decrements unconditionally, so each call must match an earlier creation or a count
            // set through SetUsedRocketsCount.
            _usedRockets--;
            RaiseRocketCountChanged();
        }

        public virtual void SetUsedRocketsCount(int count)
        {
            _usedRockets = count;
            RaiseRocketCountChanged();
        }
        private void RaiseRocketCountChanged()
        {
            RocketCountChanged(this, EventArgs.Empty);
        }

        private void RaiseRocketImageChanged()
        {
            RocketImageChanged(this, EventArgs.Empty);
        }
    }
}
