/*
 * Local drive storage per division: it reads transform snapshots of the player's best drive and
 * saves a drive's transforms.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Drives;

namespace RoverGo.Infrastructure.DataAccess.Drives
{
    public interface IDriveDataService
    {
        List<TransformSnapshot> GetTransformsOfBestDriveOfPlayer(Division division);

        void SaveTransformsOfDrive(Drive drive, Division division);
    }
}
