using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;

namespace RoverGo.CoreObjects.Divisioning {
    /// <summary>
    /// Contains all data of a division that exists on this client.
    /// </summary>
    [DataContract]
    public class Division {
        [DataMember]
        public int Id { get; set; }

        /// <summary>
        /// Not a data member, so like the price, rewards and missions below it is not serialized.
        /// </summary>
        public string Name { get; set; }

        [DataMember]
        public DateTime NextShareTime { get; set; }

        [DataMember]
        public Drive AllTimeBestDrive { get; set; }

        [DataMember]
        public string NameOfAllTimeBestPlayer { get; set; }

        /// <summary>
        /// Indicates wheter <see cref="DropLimitTime"/> and <see cref="AdvanceLimitTime"/> are calculated.
        /// </summary>
        [DataMember]
        public bool TimeLimitsAreCalculated { get; set; }

        [DataMember]
        public TimeSpan DropLimitTime { get; set; }

        [DataMember]
        public TimeSpan AdvanceLimitTime {  get; set; }


        public int PractiseModePrice { get; set; }

        public DivisionRewardConfiguration RewardConfiguration { get; set; }

        /// <summary>
        /// Contains a list of all missions required for this division to reach next division.
        /// Only contains missions until the current mission, when a user has not yet reached next division, 
        /// or all missions when the user has reached next division.
        /// </summary>
        public List<Mission> Missions { get; set; }

        public int ActiveMissionId { get; set; }

        /// <summary>
        /// Copies the three values together so the calculated flag always matches the limits.
        /// </summary>
        public void CopyTimeLimits(Division other) {
            AdvanceLimitTime = other.AdvanceLimitTime;
            DropLimitTime = other.DropLimitTime;
            TimeLimitsAreCalculated = other.TimeLimitsAreCalculated;
        }

        /// <summary>
        /// Identity is the Id alone, and GetHashCode is consistent with it.
        /// </summary>
        protected bool Equals(Division other) {
            return Id == other.Id;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals( null, obj )) return false;
            if (ReferenceEquals( this, obj )) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals( ( Division )obj );
        }

        public override int GetHashCode() {
            return Id;
        }

        public static bool operator ==(Division left, Division right) {
            return Equals( left, right );
        }

        public static bool operator !=(Division left, Division right) {
            return !Equals( left, right );
        }
    }

    public static class DivisionHelper {
        public static bool IsMissionActive(this Division division) {
            // -1 means no active mission.
            return !( division.ActiveMissionId == -1 );
        }

        public static Mission CurrentMission(this Division division) {
            // Returns null when no mission has the active Id.
            return division.Missions.Find( m => m.Id == division.ActiveMissionId );
        }

        public static int GetActiveMissionIndex(this Division division) {
            // Gives a 1-based position, so the first mission is 1; -1 when none is active, and 0
            // if the Id is not found.
            return IsMissionActive( division ) ? division.Missions.IndexOf( CurrentMission( division ) ) + 1 : -1;
        }

        public static MissionTaskTypeConfiguration.MissionTaskType GetActiveMissionTasks(this Division division) {
            // Throws if the active Id has no matching mission.
            return IsMissionActive( division ) ? CurrentMission( division ).TaskTypesConf.TaskTypes : MissionTaskTypeConfiguration.MissionTaskType.NoTask;
        }
    }
}
