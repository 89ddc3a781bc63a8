/*
 * Defines the rocket fuel upgrade, a leveled upgrade with type index 8. Each execution adds 0.5 to
 * RocketBurnTime, so three levels from 2.0 give 3.5. It leaves RocketThrustLevel unchanged, so the
 * rocket column image stays the same.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Rockets
{
    [Table("RocketLeveledUpgrades")]
    public class RocketFuelUpgrade: Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 8;
            }
        }
        public override string Title
        {
            get
            {
                return "Fuel";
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
            levels.RocketBurnTime += 0.5f;
        }
    }
}
