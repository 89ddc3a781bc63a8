/*
 * Defines the wheel grip upgrade, a leveled upgrade with type index 1 stored in the
 * LeveledUpgrades table.
 */
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Domain.Upgrades.Implementations.Wheels
{
    [Table(LeveledUpgradesTable)]
    public class WheelGripUpgrade : Upgrade
    {
        public override int UpgradeTypeIndex
        {
            get
            {
                return 1;
            }
        }

        public override string Title
        {
            get
            {
                return "Grip";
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
            // Adds 0.17 per execution, so three levels raise WheelGrip by about 0.51. No level
            // counter changes, so the wheel image stays the same.
            levels.WheelGrip += 0.17f;
        }
    }
}
