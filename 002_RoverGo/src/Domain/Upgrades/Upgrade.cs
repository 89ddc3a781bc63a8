/*
 * Base for every shop upgrade: each instance is one level, with a price and waiting time from its
 * stored row, and it runs a start, wait and finish cycle. StartUpgrading stores the start time and
 * the ComponentLevels to change, raises UpgradingStarted and calls Update. A later Update finishes
 * it once RemainingTime reaches zero, while SkipWaiting finishes it at once. Finishing reports the
 * level to GameAnalytics unless it is an initial upgrade, applies the subclass's ExecuteUpgrade to
 * the stored levels, raises UpgradingFinished and sets State to Ready.
 */
using RoverGo.Domain.Upgrades.Implementations.Rockets;
using RoverGo.Domain.Upgrades.Implementations.Springs;
using RoverGo.Domain.Upgrades.Implementations.Wheels;
using RoverGo.Infrastructure.DataAccess.SQLite;
using System;

namespace RoverGo.Domain.Upgrades
{
	public abstract class Upgrade
	{
		protected const string CountUpgradesTable = "CountUpgrades";
		protected const string LeveledUpgradesTable = "LeveledUpgrades";

		#region Fields

		private CoreObjects.Players.ComponentLevels _componentLevels;
		private bool _upgradingImmediately;

		#endregion

		#region Constructors

		protected Upgrade()
		{
		}

		#endregion

		#region Properties

		[PrimaryKey]
		public int Level { get; set; }

		[Ignore]
		public CoreObjects.Players.Money Price { get; set; }
		/// <summary>
		/// Price itself is not stored; this column rebuilds it, so a row holding 500 gives new
		/// Money(500).
		/// </summary>
		public int PriceAsInt
        {
			get
            {
				return Price.TotalMoney;
            }
            set
            {
				Price = new CoreObjects.Players.Money(value);
            }
        }
		public int StarPrice { get; set; }

		[Ignore]
		public TimeSpan WaitingTime { get; set; }
		/// <summary>
		/// Stored column behind WaitingTime, in minutes: a stored 1.5 becomes a 90-second wait.
		/// </summary>
		public double WaitingTimeInMinutes
        {
            get
            {
				return WaitingTime.TotalMinutes;
            }

            set
            {
				WaitingTime = TimeSpan.FromMinutes(value);
			}
        }

		public DateTime? StartTime { get; private set; }

		public virtual UpgradeState State { get; private set; }
		public virtual TimeSpan RemainingTime
		{
			get
			{
				if (StartTime == null)
					return TimeSpan.Zero;

				// Measured against UtcNow, so a startTime passed to StartUpgrading must be in UTC
				// too.
				var elapsedTime = DateTime.UtcNow - StartTime.Value;
				var remainingTime = WaitingTime - elapsedTime;

				// Clamped at zero: a 10-minute wait started 12 minutes ago leaves -2 minutes,
				// which is returned as zero.
				return remainingTime > TimeSpan.Zero
					? remainingTime
					: TimeSpan.Zero;
			}
		}

		public abstract int UpgradeTypeIndex { get; }
		public abstract string Title { get; }
		public abstract bool IsLeveled { get; }

		#endregion

		#region Events

		/// <summary>
		/// Both events start with an empty handler, so they can be raised without subscribers and
		/// without a null check.
		/// </summary>
		public virtual event EventHandler UpgradingStarted = delegate
			{
			};

		public virtual event EventHandler<UpgradeFinishedEventArgs> UpgradingFinished = delegate
		{
		};

		#endregion

		#region Methods
		/// <summary>
		/// Finishes at once with initUpgrade set, so no analytics event is sent and the finish has
		/// no sound, also when a zero waiting time finishes it inside StartUpgrading.
		/// </summary>
		public virtual void UpgradeImmediately(CoreObjects.Players.ComponentLevels currentLevels)
        {
			_upgradingImmediately = true;
			StartUpgrading(currentLevels);
			_upgradingImmediately = false;
			// If StartUpgrading already finished the upgrade, State is Ready here, and SkipWaiting
			// returns without running ExecuteUpgrade a second time.
			SkipWaiting(true);
        }

		public virtual void StartUpgrading(CoreObjects.Players.ComponentLevels currentLevels)
		{
			StartUpgrading(currentLevels, DateTime.UtcNow);
		}

		public virtual void StartUpgrading(CoreObjects.Players.ComponentLevels currentLevels, DateTime startTime)
		{
			StartTime = startTime;
			State = UpgradeState.Upgrading;
			_componentLevels = currentLevels;
			UpgradingStarted(this, EventArgs.Empty);
			// Finishes at once when the start lies a full WaitingTime in the past, e.g. started 20
			// minutes ago with a 15-minute wait.
			Update();
		}
		
		public virtual void SkipWaiting(bool initUpgrade = false)
		{
			if (State != UpgradeState.Upgrading)
				return;

			FinishUpgrading(initUpgrade);
		}

		public virtual void Update()
		{
			if (State != UpgradeState.Upgrading)
				return;

			if(!StartTime.HasValue)
			{
				return;
			}

			if(RemainingTime.Ticks <= 0)
            {
				FinishUpgrading(_upgradingImmediately);
            }
		}
		
		/// <summary>
		/// Applies count levels at once, with no events, analytics or timer. Count 3 on a grip
		/// upgrade adds about 0.51 to WheelGrip, and count 0 only sets State to Ready.
		/// </summary>
		public void ExecuteMultipleUpgradesAtOnce(CoreObjects.Players.ComponentLevels currentLevels, int count)
        {
			_componentLevels = currentLevels;

			for(int i = 0; i < count; i++)
            {
				ExecuteUpgrade(_componentLevels);
			}

			State = UpgradeState.Ready;
		}

		protected abstract void ExecuteUpgrade(CoreObjects.Players.ComponentLevels levels);

		private void FinishUpgrading(bool initUpgrade = false)
		{
			if (!initUpgrade)
			{
				var name = Title;
				// Count upgrades all share the title "Buy new", so they are reported under their
				// component's name instead.
				if(this is WheelCountUpgrade)
                {
					name = "Wheel";
				}
				else if (this is SpringCountUpgrade)
				{
					name = "Spring";
				}
				else if (this is RocketCountUpgrade)
				{
					name = "Rocket";
				}
				GameAnalyticsSDK.GameAnalytics.NewProgressionEvent(GameAnalyticsSDK.GAProgressionStatus.Complete, "Component upgrade", name, Level);
			}
			// Runs before UpgradingFinished so that handlers see the changed levels; State turns
			// Ready only after the handlers have run.
			ExecuteUpgrade(_componentLevels);

			var eventArgs = new UpgradeFinishedEventArgs
			{
				IsSoundEnabled = !initUpgrade
			};

			UpgradingFinished(this, eventArgs);
			State = UpgradeState.Ready;
		}

        #endregion
    }

	public class UpgradeFinishedEventArgs: EventArgs
	{
		public bool IsSoundEnabled;
	};
}
