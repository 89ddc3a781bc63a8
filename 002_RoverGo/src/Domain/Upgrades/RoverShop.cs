/*
 * Holds the shop's columns and flattens them on demand. GetAllUpgradeCollections joins each
 * column's collections in column order, and GetAllUpgrades flattens those again into single
 * upgrades, keeping column, then collection, then list order.
 */
using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades
{
    public class RoverShop
    {
        private readonly IList<UpgradeColumn> _upgradeColumns;

        public RoverShop(IList<UpgradeColumn> upgradeColumns)
        {
            _upgradeColumns = upgradeColumns;
        }

        public IList<UpgradeColumn> UpgradeColumns
        {
            get
            {
                return _upgradeColumns;
            }
        }

        public IList<UpgradeCollection> GetAllUpgradeCollections()
        {
            var upgradeCollections = new List<UpgradeCollection>();
            // Builds a new list on every call, so adding or removing items changes neither the
            // columns nor their collections.
            foreach(var col in UpgradeColumns)
            {
                upgradeCollections.AddRange(col.UpgradeCollections);
            }

            return upgradeCollections;
        }
        
        public IList<Upgrade> GetAllUpgrades()
        {
            var upgrades = new List<Upgrade>();
            // Recomputes the collection list each time; 3 columns of 2 collections with 5 upgrades
            // each give 30 upgrades.
            foreach (var col in GetAllUpgradeCollections())
            {
                upgrades.AddRange(col.Upgrades);
            }

            return upgrades;
        }
    }
}
