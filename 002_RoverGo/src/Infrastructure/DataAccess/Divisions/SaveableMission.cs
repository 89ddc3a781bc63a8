/*
 * Row shape of a mission, linked to its division by DivisionId. ToMission copies the limits and
 * casts the stored TaskTypes integer to MissionTaskType.
 */
using RoverGo.CoreObjects.Divisioning;

namespace RoverGo.Infrastructure.DataAccess.Divisions
{
    public class SaveableMission
    {
		public SaveableMission()
        {
        }

		[SQLite.PrimaryKey]
		public int Id { get; set; }
		public int DivisionId { get; set; }

		/// <summary>
		/// Stored as a plain int and cast without checks, so a value with no matching enum member
		/// still passes through.
		/// </summary>
		public int TaskTypes
        {
			get;
			set;
        }

		public float TimeLimitInSeconds { get; set; }
		public int HealthLimit { get; set; }
		public int WeightLimit { get; set; }

		public Mission ToMission()
        {
			return new Mission
			{
				Id = Id,
				DivisionId = DivisionId,
				TaskTypesConf = new MissionTaskTypeConfiguration
				{
					TaskTypes = (MissionTaskTypeConfiguration.MissionTaskType)TaskTypes
				},
				TimeLimitInSeconds = TimeLimitInSeconds,
				HealthLimit = HealthLimit,
				WeightLimit = WeightLimit
			};
        }
	}
}
