/*
 * Defines the wheel purchase, an unleveled upgrade with type index 0 in the CountUpgrades table.
 * Each execution adds one to MaxWheelCount, which WheelUpgradesColumn shows as its counter;
 * analytics reports it as "Wheel".
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Wheels
{
    [Table(CountUpgradesTable)]
    public class WheelCountUpgrade: Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 0;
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
            levels.MaxWheelCount++;
        }
    }
}
