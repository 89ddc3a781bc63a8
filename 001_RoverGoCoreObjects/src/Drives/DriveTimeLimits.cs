/*
 * Fixed bounds for a drive's elapsed time, from zero to 23 hours. Drive clamps to the upper bound.
 */
using System;

namespace RoverGo.CoreObjects.Drives {
    public static class DriveTimeLimits
    {
        public static TimeSpan MinTimeOfDrive => TimeSpan.Zero;
        public static TimeSpan MaxTimeOfDrive => TimeSpan.FromHours( 23 );
    }
}
