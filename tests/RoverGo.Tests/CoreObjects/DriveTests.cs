/*
 * Checks the cap and the comparison on Drive times, and the sort order of TransformSnapshot values
 * by time from start.
 */
using System;
using System.Collections.Generic;
using RoverGo.CoreObjects.Drives;
using Xunit;

namespace RoverGo.Tests.CoreObjects
{
    public class DriveTests
    {
        [Fact]
        public void ElapsedTimeIsCappedAtTheMaximum()
        {
            // Thirty hours is above DriveTimeLimits.MaxTimeOfDrive, so the setter stores the
            // maximum instead. A smaller value such as 42 seconds is kept unchanged.
            var drive = new Drive { ElapsedTime = TimeSpan.FromHours(30) };
            Assert.Equal(DriveTimeLimits.MaxTimeOfDrive, drive.ElapsedTime);

            drive.ElapsedTime = TimeSpan.FromSeconds(42);
            Assert.Equal(TimeSpan.FromSeconds(42), drive.ElapsedTime);
        }

        [Fact]
        public void OnlyAFasterDriveOrAMissingOneIsBeaten()
        {
            var fast = new Drive { ElapsedTime = TimeSpan.FromSeconds(10) };
            var slow = new Drive { ElapsedTime = TimeSpan.FromSeconds(20) };

            Assert.True(fast.IsBetterThan(slow));
            Assert.False(slow.IsBetterThan(fast));
            // The comparison is strict, so an equal time of 10 seconds does not count as better,
            // while even the slower drive beats a null one.
            Assert.False(fast.IsBetterThan(new Drive { ElapsedTime = TimeSpan.FromSeconds(10) }));
            Assert.True(slow.IsBetterThan(null));
        }

        [Fact]
        public void SnapshotsSortByTimeFromStartWithNullFirst()
        {
            var late = new TransformSnapshot { Id = 1, SecondsFromStart = 3 };
            var early = new TransformSnapshot { Id = 2, SecondsFromStart = 1 };
            var list = new List<TransformSnapshot> { late, null, early };

            // Sort orders by SecondsFromStart through CompareTo. The null entry goes first, and 1
            // comes before 3.
            list.Sort();

            Assert.Equal(new[] { null, early, late }, list);
            Assert.Equal(0, late.CompareTo(late));
        }
    }
}
