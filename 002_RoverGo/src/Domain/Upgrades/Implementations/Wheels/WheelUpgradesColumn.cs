/*
 * Shop column for wheels: it shows MaxWheelCount as its counter and chooses its image from the
 * motor power level rather than from grip.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Domain.Upgrades.Implementations.Wheels
{
    public class WheelUpgradesColumn: UpgradeColumn
    {
        public WheelUpgradesColumn(IList<UpgradeCollection> upgradeCollections)
            :base(upgradeCollections)
        {
        }

        public override string ImageName
        {
            get
            {
                return "Wheel";
            }
        }
        public override bool HasCounter
        {
            get
            {
                return true;
            }
        }

        public override int GetCounterValue(ComponentLevels levels)
        {
            return levels.MaxWheelCount;
        }

        public override string GetImageName(ComponentLevels levels)
        {
            // Joins ImageName and MotorPowerLevel, so level 2 gives "Wheel_2". MotorPowerUpgrade
            // raises that level; the grip upgrade does not.
            return string.Format("{0}_{1}", ImageName, levels.MotorPowerLevel);
        }
    }
}
