/*
 * Shop column for rockets: it holds the rocket upgrade collections passed in, shows MaxRocketCount
 * as its counter, and derives its image from the current thrust level.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Domain.Upgrades.Implementations.Rockets
{
    public class RocketUpgradesColumn: UpgradeColumn
    {
        public RocketUpgradesColumn(IList<UpgradeCollection> upgradeCollections)
            :base(upgradeCollections)
        {
        }

        public override string ImageName
        {
            get
            {
                return "Rocket";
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
            return levels.MaxRocketCount;
        }
        public override string GetImageName(ComponentLevels levels)
        {
            // Joins ImageName and the thrust level with an underscore, e.g. RocketThrustLevel 3
            // gives "Rocket_3".
            return string.Format("{0}_{1}", ImageName, levels.RocketThrustLevel);
        }
    }
}
