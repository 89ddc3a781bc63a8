/*
 * Defines the rocket thrust upgrade, a leveled upgrade with type index 7 that adds 2 to
 * RocketThrustPower on each execution.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Rockets
{
    [Table("RocketLeveledUpgrades")]
    public class RocketThrustUpgrade: Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 7;
            }
        }
        public override string Title
        {
            get
            {
                return "Thrust";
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
            levels.RocketThrustPower += 2;
            // RocketUpgradesColumn.GetImageName reads RocketThrustLevel, so two thrust upgrades
            // from level 0 switch the column image to "Rocket_2".
            levels.RocketThrustLevel++;
        }
    }
}
