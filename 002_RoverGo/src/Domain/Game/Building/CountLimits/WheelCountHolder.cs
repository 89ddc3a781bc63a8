/*
 * Tracks placed wheels against the maximum from the player's component levels and builds the shop
 * image path from the motor power level. Used-count changes and maximum changes both raise
 * WheelCountChanged. Image changes in the levels are forwarded as WheelImageChanged.
 */
using System;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Domain.Game.Building.CountLimits
{
    public class WheelCountHolder
    {
        private readonly ComponentLevels _componentLevels;
        private int _usedWheels;

        public WheelCountHolder(ComponentLevels componentLevels)
        {
            _componentLevels = componentLevels;
            _componentLevels.MaxWheelCountChanged += (o, e) => RaiseWheelCountChanged();
            _componentLevels.WheelImageChanged += (o, e) => RaiseWheelImageChanged();
        }

        public virtual event EventHandler WheelCountChanged = delegate { };
        public virtual event EventHandler WheelImageChanged = delegate { };

        public virtual int RemainingWheels => _componentLevels.MaxWheelCount - _usedWheels;

        /// <summary>
        /// Recomputed on every read: motor power level 2 yields Images/RoverShop/Wheel_2, so
        /// WheelImageChanged subscribers just read it again.
        /// </summary>
        public virtual string WheelImage =>
            $"Images/RoverShop/Wheel_{_componentLevels.MotorPowerLevel}";

        public virtual void WheelCreated()
        {
            _usedWheels++;
            RaiseWheelCountChanged();
        }

        public virtual void WheelRemoved()
        {
            _usedWheels--;
            RaiseWheelCountChanged();
        }

        /// <summary>
        /// Overwrites the incremental count outright; CountLimitInitializer calls it with the
        /// number of wheels found in the repository.
        /// </summary>
        public virtual void SetUsedWheelsCount(int count)
        {
            _usedWheels = count;
            RaiseWheelCountChanged();
        }

        private void RaiseWheelCountChanged()
        {
            WheelCountChanged(this, EventArgs.Empty);
        }

        private void RaiseWheelImageChanged()
        {
            WheelImageChanged(this, EventArgs.Empty);
        }
    }
}
