/*
 * Shop column for springs that shows MaxSpringCount as its counter. It keeps the base
 * GetImageName, so its image is "Spring" at every level, unlike the wheel and rocket columns.
 */
using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades.Implementations.Springs
{
    public class SpringUpgradesColumn: UpgradeColumn
    {
        public SpringUpgradesColumn(IList<UpgradeCollection> upgradeCollections)
            :base(upgradeCollections)
        {
        }

        public override string ImageName
        {
            get
            {
                return "Spring";
            }
        }
        public override bool HasCounter
        {
            get
            {
                return true;
            }
        }

        public override int GetCounterValue(CoreObjects.Players.ComponentLevels levels)
        {
            return levels.MaxSpringCount;
        }
    }
}
