/*
 * Records one drive: its start time, its elapsed time and the transform snapshots taken during it.
 * ElapsedTime is capped by DriveTimeLimits.MaxTimeOfDrive, and IsBetterThan ranks drives by that
 * capped time.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RoverGo.CoreObjects.Drives {
    [DataContract]
    public class Drive {
        private TimeSpan _elapsedTime;

        public Drive() {
            Transforms = new List<TransformSnapshot>();
        }

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public TimeSpan ElapsedTime {
            get {
                return _elapsedTime;
            }
            set {
                // Any value at or above 23 hours is stored as exactly 23 hours, so 25 hours
                // becomes 23 hours. Smaller values are kept as given.
                TimeSpan maxTime = DriveTimeLimits.MaxTimeOfDrive;
                if (value < maxTime) {
                    _elapsedTime = value;
                } else {
                    _elapsedTime = maxTime;
                }
            }
        }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public List<TransformSnapshot> Transforms { get; set; }

        public bool IsValidForOpponent { get; set; }

        /// <summary>
        /// A null rival always loses. Equal times do not count as better, because the comparison is
        /// strict.
        /// </summary>
        public bool IsBetterThan(Drive other) {
            if (other == null) {
                return true;
            }
            return ElapsedTime < other.ElapsedTime;
        }
    }
}
