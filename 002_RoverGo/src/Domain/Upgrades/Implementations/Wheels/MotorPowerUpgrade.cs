/*
 * Defines the motor power upgrade, a leveled upgrade with type index 2 stored in the
 * LeveledUpgrades table.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Wheels
{
    [Table(LeveledUpgradesTable)]
    public class MotorPowerUpgrade : Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 2;
            }
        }

        public override string Title
        {
            get
            {
                return "Power";
            }
        }

        public override bool IsLeveled
        {
            get
            {
                return true;
            }
        }

        protected override void ExecuteUpgrade(ComponentLevels levels)
        {
            // Each execution adds 0.4 to MotorTotalTorque, so two executions from 1.0 give 1.8.
            levels.MotorTotalTorque += 0.4f;
            // WheelUpgradesColumn builds its image name from MotorPowerLevel, e.g. "Wheel_1" after
            // the first upgrade from level 0.
            levels.MotorPowerLevel++;
        }
    }
}
