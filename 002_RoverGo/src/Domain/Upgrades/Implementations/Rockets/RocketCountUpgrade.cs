/*
 * Defines the rocket purchase in the shop: an unleveled upgrade with type index 6. Each execution
 * adds one to MaxRocketCount on the ComponentLevels it is given, and RocketUpgradesColumn shows
 * that value as its counter.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Rockets
{
    [Table("RocketCountUpgrades")]
    public class RocketCountUpgrade: Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 6;
            }
        }
        public override string Title
        {
            get
            {
                return "Buy new";
            }
        }
        public override bool IsLeveled
        {
            get
            {
                return false;
            }
        }

        protected override void ExecuteUpgrade(ComponentLevels levels)
        {
            levels.MaxRocketCount++;
        }
    }
}
