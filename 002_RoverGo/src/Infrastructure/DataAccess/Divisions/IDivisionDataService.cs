/*
 * Reads all local divisions, or a single one by id.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Divisioning;

namespace RoverGo.Infrastructure.DataAccess.Divisions
{
    public interface IDivisionDataService
    {
        IList<Division> GetAllLocalDivisions();
        Division GetLocalDivision(int id);
    }
}
