/*
 * Keeps an upgrade level for each integer type index. The JsonProperty attribute lets Json.NET
 * serialize the private dictionary.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RoverGo.CoreObjects.Players {
    public class UpgradingStatus {
        [JsonProperty]
        private readonly Dictionary<int, int> _upgradeLevelsByTypeIndexes;

        public UpgradingStatus() {
            _upgradeLevelsByTypeIndexes = new Dictionary<int, int>();
        }

        public int GetLevelOfUpgradeType(int upgradeTypeIndex) {
            // An index that was never set reads as level 0. SetLevelOfUpgradeType adds a new entry
            // or overwrites an existing level.
            if (_upgradeLevelsByTypeIndexes.ContainsKey( upgradeTypeIndex )) {
                return _upgradeLevelsByTypeIndexes[upgradeTypeIndex];
            }
            return 0;
        }

        public void SetLevelOfUpgradeType(int upgradeTypeIndex, int level) {
            _upgradeLevelsByTypeIndexes[upgradeTypeIndex] = level;
        }
    }
}
