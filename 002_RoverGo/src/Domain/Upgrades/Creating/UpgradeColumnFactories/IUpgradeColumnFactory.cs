/*
 * Builds one upgrade column from a list of upgrade collections.
 */
using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades.Creating.UpgradeColumnFactories
{
    public interface IUpgradeColumnFactory
    {
        UpgradeColumn Create(IList<UpgradeCollection> upgradeCollections);
    }
}
