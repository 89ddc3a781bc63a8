/*
 * Stores one recorded X/Y position and Z rotation at an offset in seconds from the drive's start,
 * and orders snapshots by that offset.
 */
using System;
using System.Runtime.Serialization;

namespace RoverGo.CoreObjects.Drives {
    [DataContract]
    public class TransformSnapshot : IComparable<TransformSnapshot> {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double ZRotation {  get; set; }

        [DataMember]
        public double SecondsFromStart { get; set; }

        /// <summary>
        /// Sorting a list of snapshots therefore puts them in time order. A null snapshot sorts
        /// before any instance, and equal offsets compare as 0.
        /// </summary>
        public int CompareTo(TransformSnapshot other) {
            if (ReferenceEquals( this, other )) return 0;
            if (other == null) return 1;
            return SecondsFromStart.CompareTo( other.SecondsFromStart );
        }
    }
}
