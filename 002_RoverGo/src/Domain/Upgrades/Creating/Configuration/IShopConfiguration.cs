/*
 * Exposes the list of upgrade column configurations.
 */
using System.Collections.Generic;

namespace RoverGo.Domain.Upgrades.Creating.Configuration
{
    public interface IShopConfiguration
    {
        List<UpgradeColumnConfiguration> UpgradeColumnConfigurations { get; }
    }
}
