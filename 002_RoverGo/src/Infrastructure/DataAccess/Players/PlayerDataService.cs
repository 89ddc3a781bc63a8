/*
 * Keeps the single player record in the user database. Every call first makes sure the table
 * exists; saving replaces any stored row, and loading rebuilds the Player along with all divisions
 * from the configuration database.
 */
using System.Linq;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;
using RoverGo.Infrastructure.DataAccess.Common;
using RoverGo.Infrastructure.DataAccess.Divisions;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Infrastructure.DataAccess.Players
{
    public class PlayerDataService : UserDataDbDataServiceBase, IPlayerDataService
    {
        private readonly IDivisionDataService _divisionDataService;

        public PlayerDataService(IDatabasePathProvider databasePathProvider, IDivisionDataService divisionDataService)
           : base(databasePathProvider)
        {
            _divisionDataService = divisionDataService;
        }

        /// <summary>
        /// True once SavePlayer has stored a row.
        /// </summary>
        public bool PlayerIsCreated()
        {
            CreateTableIfNotExists();
            return CurrentConnection.Table<SaveablePlayer>().Any();
        }

        public Player GetPlayer()
        {
            CreateTableIfNotExists();
            // First throws on an empty table, so callers should check PlayerIsCreated before
            // loading.
            var player = CurrentConnection.Table<SaveablePlayer>().First();

            var divisions = _divisionDataService.GetAllLocalDivisions();

            return player.ToPlayer(divisions);
        }
        
        public void SavePlayer(Player player)
        {
            CreateTableIfNotExists();
            // Deleting all rows before inserting keeps at most one player row.
            CurrentConnection.DeleteAll<SaveablePlayer>();

            var saveablePlayer = SaveablePlayer.CreateFromPlayer(player);
            CurrentConnection.Insert(saveablePlayer);
        }

        private void CreateTableIfNotExists()
        {
            // With CreateFlags.None the table is created only when it is missing, and an existing
            // table keeps its rows.
            CurrentConnection.CreateTable<SaveablePlayer>(CreateFlags.None);
        }
    }
}
