/*
 * Stores and loads the player's recorded drive in the user database as transform snapshots tagged
 * with a division id. Loading filters by the division's id, while saving replaces the contents of
 * the whole table.
 */
using System.Collections.Generic;
using System.Linq;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;
using RoverGo.Infrastructure.DataAccess.Common;
using RoverGo.Infrastructure.DataAccess.SQLite;

namespace RoverGo.Infrastructure.DataAccess.Drives
{
    public class DriveDataService : UserDataDbDataServiceBase, IDriveDataService
    {
        public DriveDataService(IDatabasePathProvider databasePathProvider) : base(databasePathProvider)
        {
        }

        public List<TransformSnapshot> GetTransformsOfBestDriveOfPlayer(Division division)
        {
            // Creates the table if it is missing, so a first read returns an empty list instead of
            // failing.
            CurrentConnection.CreateTable<TransformSnapshotWithDivisionId>(CreateFlags.None);
            return CurrentConnection.Table<TransformSnapshotWithDivisionId>().Where(t => t.DivisionId == division.Id).ToList()
                .Select(t => t.ToTransformSnapshot()).ToList();
        }

        public void SaveTransformsOfDrive(Drive drive, Division division)
        {
            // Uses its own connection, disposed at the end of the block, rather than the cached
            // CurrentConnection.
            using(var connection = CreateConnection())
            {
                connection.CreateTable<TransformSnapshotWithDivisionId>(CreateFlags.None);

                var transforms = drive.Transforms.Select(t => TransformSnapshotWithDivisionId.FromTransformSnapshot(t, division)).ToList();

                // Clears the whole table, not only this division's rows, before inserting, so
                // saving a drive for division 2 also removes the rows for division 1.
                connection.DeleteAll<TransformSnapshotWithDivisionId>();
                connection.InsertAll(transforms);
            }
        }
    }
}
