/*
 * Defines the spring purchase, an unleveled upgrade with type index 4 stored in the shared
 * CountUpgrades table. Each execution adds one to MaxSpringCount, the value SpringUpgradesColumn
 * shows as its counter.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Springs
{
    [Table(CountUpgradesTable)]
    public class SpringCountUpgrade: Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 4;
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
            levels.MaxSpringCount++;
        }
    }
}
