/*
 * Tracks used spring bars against the maximum from the player's component levels. It raises
 * SpringCountChanged when either the used count or the maximum changes.
 */
using System;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Domain.Game.Building.CountLimits
{
    public class SpringCountHolder
    {
        private readonly ComponentLevels _componentLevels;
        private int _usedSprings;

        public SpringCountHolder(ComponentLevels componentLevels)
        {
            _componentLevels = componentLevels;
            _componentLevels.MaxSpringCountChanged += (o, e) => RaiseSpringCountChanged();
        }

        public virtual event EventHandler SpringCountChanged = delegate { };

        /// <summary>
        /// Can go negative: a maximum of 2 with 3 used gives -1. BuildComponentFactory treats any
        /// value at or below zero as exhausted.
        /// </summary>
        public virtual int RemainingSprings => _componentLevels.MaxSpringCount - _usedSprings;

        public virtual void SpringCreated()
        {
            _usedSprings++;
            RaiseSpringCountChanged();
        }

        public virtual void SpringRemoved()
        {
            _usedSprings--;
            RaiseSpringCountChanged();
        }

        /// <summary>
        /// Replaces the incremental count outright with an externally counted value.
        /// </summary>
        public virtual void SetUsedSpringsCount(int count)
        {
            _usedSprings = count;
            RaiseSpringCountChanged();
        }

        private void RaiseSpringCountChanged()
        {
            SpringCountChanged(this, EventArgs.Empty);
        }
    }
}
