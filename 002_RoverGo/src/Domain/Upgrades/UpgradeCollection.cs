/*
 * Groups the upgrades of one component type and tracks which level is next. NextUpgrade looks that
 * level up by Level, and the collection counts as fully upgraded once no upgrade has it. The next
 * level starts at 1 and changes only through SetLevelOfCurrentUpgrade.
 */
using System.Collections.Generic;
using System.Linq;

namespace RoverGo.Domain.Upgrades
{
	public class UpgradeCollection
	{
		private readonly IList<Upgrade> _upgrades;
		private int _levelOfNextUpgrade = 1;

		public UpgradeCollection(IList<Upgrade> upgrades)
		{
			_upgrades = upgrades;

			SetLevelOfCurrentUpgrade(1);
		}
		
		public IList<Upgrade> Upgrades
		{
			get
			{
				return _upgrades;
			}
		}

		public virtual Upgrade NextUpgrade
		{
			get
			{
				return GetUpgradeOfLevel(_levelOfNextUpgrade);
			}
		}
		public bool IsFullyUpgraded
		{
			get
			{
				return NextUpgrade == null;
			}
		}

		public int UpgradeTypeIndex
		{
			get
			{
				return ExampleUpgrade.UpgradeTypeIndex;
			}
		}
		public bool IsLeveled
		{
			get
			{
				return ExampleUpgrade.IsLeveled;
			}
		}

		/// <summary>
		/// First throws on an empty list, so UpgradeTypeIndex and IsLeveled need at least one
		/// upgrade, and they read the first one for the whole collection.
		/// </summary>
		private Upgrade ExampleUpgrade
		{
			get
			{
				return Upgrades.First();
			}
		}

		public Upgrade GetUpgradeOfLevel(int level)
		{
			// Returns null when no upgrade has this level, e.g. level 6 when levels 1 to 5 exist,
			// which makes IsFullyUpgraded true.
			return Upgrades.FirstOrDefault(u => u.Level == level);
		}

		public void SetLevelOfCurrentUpgrade(int level)
        {
			_levelOfNextUpgrade = level;
		}
	}
}
