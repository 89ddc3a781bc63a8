/*
 * Row shape of a division in the configuration database, with the four placing rewards and the
 * mission task reward stored as flat columns. ToDivision regroups them into a
 * DivisionRewardConfiguration and leaves the missions for DivisionDataService to fill in.
 */
using RoverGo.CoreObjects.Divisioning;

namespace RoverGo.Infrastructure.DataAccess.Divisions
{
    public class SaveableDivision
    {
		/// <summary>
		/// The parameterless constructor lets the SQLite mapper create rows.
		/// </summary>
		public SaveableDivision()
        {
          
        }

		[SQLite.PrimaryKey]
		public int Id { get; set; }
		public string Name { get; set; }
		public int PractiseModePrice { get; set; }
		public int RewardOfFirst { get; set; }
		public int RewardOfSecond { get; set; }
		public int RewardOfThird { get; set; }
		public int RewardOfFourth { get; set; }
		public int RewardOfMissionTask { get; set; }

		public Division ToDivision()
        {
			return new Division
			{
				Id = Id,
				Name = Name,
				PractiseModePrice = PractiseModePrice,
				RewardConfiguration = new DivisionRewardConfiguration
				{
					RewardOfFirst = RewardOfFirst,
					RewardOfSecond = RewardOfSecond,
					RewardOfThird = RewardOfThird,
					RewardOfFourth = RewardOfFourth,
					RewardOfMissionTask = RewardOfMissionTask
				}
			};
        }
	}
}
