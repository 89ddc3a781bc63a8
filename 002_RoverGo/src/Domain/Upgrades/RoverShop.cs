using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades
{
    /// <summary>
    /// Holds the shop columns and flattens them into collections or single upgrades.
    /// </summary>
    public class RoverShop
    {
        private readonly IList<UpgradeColumn> _upgrageColumns;

        public RoverShop(IList<UpgradeColumn> upgrageColumns)
        {
            _upgrageColumns = upgrageColumns;
        }

        public IList<UpgradeColumn> UpgrageColumns
        {
            get
            {
                return _upgrageColumns;
            }
        }

        /// <summary>
        /// Collections keep column order, then their order inside each column; an empty column adds
        /// nothing.
        /// </summary>
        public IList<UpgradeCollection> GetAllUpgradeCollections()
        {
            var upgradeCollections = new List<UpgradeCollection>();
            foreach(var col in UpgrageColumns)
            {
                upgradeCollections.AddRange(col.UpgradeCollections);
            }

            return upgradeCollections;
        }
        
        /// <summary>
        /// Returns every level of every upgrade, not only the next one to buy.
        /// </summary>
        public IList<Upgrade> GetAllUpgrades()
        {
            var upgrades = new List<Upgrade>();
            foreach (var col in GetAllUpgradeCollections())
            {
                upgrades.AddRange(col.Updgrades);
            }

            return upgrades;
        }
    }
}
