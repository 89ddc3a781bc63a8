/*
 * Tracks pending upgrades: add if absent, remove, and look up a start time, which is nullable when
 * none is found. It also filters a list down to pending upgrades while setting their start times.
 */
using System;
using System.Collections.Generic;
using RoverGo.Domain.Upgrades;

namespace RoverGo.Infrastructure.DataAccess.Shop.PendingUpgrades
{
    public interface IPendingUpgradesDataService
    {
        void AddPendingUpgradeIfNotExists(Upgrade upgrade);
        IList<Upgrade> FilterPendingUpgradesAndSetStartTimes(IList<Upgrade> upgrades);
        void RemovePendingUpgrade(Upgrade upgrade);
        DateTime? GetStartTimeOfPendingUpgrade(Upgrade upgrade);
    }
}
