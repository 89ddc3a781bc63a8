/*
 * Local player storage: get, save, and check whether a player exists.
 */
using RoverGo.CoreObjects.Players;

namespace RoverGo.Infrastructure.DataAccess.Players
{
    public interface IPlayerDataService
    {
        Player GetPlayer();
        bool PlayerIsCreated();
        void SavePlayer(Player player);
    }
}
