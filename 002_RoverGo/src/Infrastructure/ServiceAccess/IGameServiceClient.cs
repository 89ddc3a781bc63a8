/*
 * Game service calls that hand back results as direct return values, unlike the Begin-and-event
 * pattern of ITaskedGameServiceClient. Ping reports reachability as a bool. Saving drive
 * transforms here takes only the drive, with no division.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Infrastructure.ServiceAccess
{
    public interface IGameServiceClient
    {
        Player CreatePlayer(string name);
        StartupData LoadStartupData(int playerId);
        DivisionInfo GetDivisionInfo(Player player, Division division);
        /// <summary>
        /// The two opponent loaders share one signature, so the caller's choice of method alone
        /// selects which list is returned.
        /// </summary>
        IList<Player> LoadOpponentsUnderDroppingLimitForPlayer(Player player, int opponentCount);
        IList<Player> LoadOpponentsForPlayer(Player player, int opponentCount);
        void CalculateAndSavePostDriveData(Division division, Player player, IList<Player> allParticipants);
        void SaveDriveTransforms(Drive drive);
        void DropPlayerToLowerDivision(Player player, Division divisionToDrop);
        void SavePrimitivePropertiesOfPlayer(Player player);
        bool Ping();
    }
}
