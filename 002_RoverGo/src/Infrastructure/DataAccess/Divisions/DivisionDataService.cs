/*
 * Reads divisions and their missions from the configuration database. Each stored row becomes a
 * Division with its missions attached and ActiveMissionId set to -1.
 */
using RoverGo.Infrastructure.DataAccess.Common;
using System.Collections.Generic;
using System.Linq;
using RoverGo.CoreObjects.Divisioning;

namespace RoverGo.Infrastructure.DataAccess.Divisions
{
	public class DivisionDataService: ConfigurationDbDataServiceBase, IDivisionDataService
    {
		public DivisionDataService(IDatabasePathProvider databasePathProvider)
			: base(databasePathProvider)
        {
		}

        public IList<Division> GetAllLocalDivisions()
        {
			var divisions = new List<Division>();
			var saveableDivisions = Connection.Table<SaveableDivision>().ToList();

			foreach(var saveableDivision in saveableDivisions)
            {
				var division = saveableDivision.ToDivision();
				// Loads the whole mission table once per division and filters it in memory, so
				// with 4 divisions the table is read 4 times.
				division.Missions = Connection.Table<SaveableMission>().ToList()
					.Where(d => d.DivisionId == division.Id)
					.Select(m => m.ToMission())
					.ToList();
				division.ActiveMissionId = -1;
				divisions.Add(division);
			}

			return divisions;
		}

        public Division GetLocalDivision(int id)
        {
			// Returns null when no row has this id, and missions are not loaded in that case.
			var saveableDivision = Connection.Table<SaveableDivision>().FirstOrDefault(d => d.Id == id);
			var division = saveableDivision?.ToDivision();

			if(division != null)
            {
				division.Missions = Connection.Table<SaveableMission>().ToList()
					.Where(d => d.DivisionId == id)
					.Select(m => m.ToMission())
					.ToList();
				division.ActiveMissionId = -1;
            }
			

			return division;
		}
    }
}
