/*
 * Checks the division, reward and mission-task rules on in-memory objects only. One helper builds
 * a division with two missions, so the active-mission queries can be tried with a matching id,
 * with -1 and with an id that matches no mission. The other tests cover equality by Id, copying of
 * time limits, rewards by ranking and opponent count, and the mapping of requested mission tasks
 * to completed ones.
 */
using System.Collections.Generic;
using RoverGo.CoreObjects.Divisioning;
using Xunit;
using TaskType = RoverGo.CoreObjects.Divisioning.MissionTaskTypeConfiguration.MissionTaskType;

namespace RoverGo.Tests.CoreObjects
{
    public class DivisionTests
    {
        /// <summary>
        /// Missions 10 and 11 sit first and second in the list, so the one-based index expected for
        /// id 11 is 2. The second mission carries two task flags, which shows that all of its flags
        /// are returned together.
        /// </summary>
        private static Division DivisionWithMissions(int activeMissionId)
        {
            return new Division
            {
                Id = 1,
                ActiveMissionId = activeMissionId,
                Missions = new List<Mission>
                {
                    new Mission { Id = 10, TaskTypesConf = new MissionTaskTypeConfiguration { TaskTypes = TaskType.GoalReached } },
                    new Mission { Id = 11, TaskTypesConf = new MissionTaskTypeConfiguration { TaskTypes = TaskType.GoalReached | TaskType.TimeLimit } }
                }
            };
        }

        [Fact]
        public void ActiveMissionGivesItsOneBasedIndexAndTasks()
        {
            var division = DivisionWithMissions(11);

            Assert.True(division.IsMissionActive());
            Assert.Equal(11, division.CurrentMission().Id);
            Assert.Equal(2, division.GetActiveMissionIndex());
            Assert.Equal(TaskType.GoalReached | TaskType.TimeLimit, division.GetActiveMissionTasks());
        }

        [Fact]
        public void NoActiveMissionGivesMinusOneAndNoTask()
        {
            var division = DivisionWithMissions(-1);

            Assert.False(division.IsMissionActive());
            Assert.Equal(-1, division.GetActiveMissionIndex());
            Assert.Equal(TaskType.NoTask, division.GetActiveMissionTasks());
            // An ActiveMissionId that matches no mission in the list gives index 0, while -1 gives
            // -1.
            Assert.Equal(0, DivisionWithMissions(99).GetActiveMissionIndex());
        }

        [Fact]
        public void DivisionsAreEqualByIdAndCopyTimeLimitsTogether()
        {
            var first = new Division { Id = 3, Name = "A" };
            var other = new Division { Id = 3, Name = "B", TimeLimitsAreCalculated = true, DropLimitTime = System.TimeSpan.FromSeconds(9), AdvanceLimitTime = System.TimeSpan.FromSeconds(5) };

            // Equality is decided by Id alone, so the different names do not matter.
            Assert.True(first == other);
            Assert.NotEqual(first, new Division { Id = 4 });
            // CopyTimeLimits takes the calculated flag and both limit times from the other
            // division.
            first.CopyTimeLimits(other);
            Assert.True(first.TimeLimitsAreCalculated);
            Assert.Equal(System.TimeSpan.FromSeconds(9), first.DropLimitTime);
            Assert.Equal(System.TimeSpan.FromSeconds(5), first.AdvanceLimitTime);
        }

        /// <summary>
        /// Rankings one to four, with at least three opponents, take the matching RewardOf value.
        /// Ranking 5, ranking 0 and any ranking with only two opponents give 0. For example, (1, 2)
        /// gives 0, although first place with three opponents gives 100.
        /// </summary>
        [Theory]
        [InlineData(1, 3, 100)]
        [InlineData(2, 5, 50)]
        [InlineData(3, 5, 25)]
        [InlineData(4, 5, 10)]
        [InlineData(5, 5, 0)]
        [InlineData(0, 5, 0)]
        [InlineData(1, 2, 0)]
        public void RewardDependsOnRankingAndNeedsThreeOpponents(int ranking, int opponents, int expected)
        {
            var rewards = new DivisionRewardConfiguration { RewardOfFirst = 100, RewardOfSecond = 50, RewardOfThird = 25, RewardOfFourth = 10 };

            Assert.Equal(expected, rewards.GetRewardForRanking(ranking, opponents));
        }

        [Fact]
        public void CompletedTasksMapOnlyTheRequestedTasks()
        {
            var tasks = TaskType.GoalReached | TaskType.TimeLimit;
            var completed = TaskType.TimeLimit | TaskType.WeightLimit;

            // Only flags present in tasks become keys. GoalReached maps to false and TimeLimit to
            // true, while WeightLimit is left out because it was not requested.
            var map = MissionTaskTypeConfiguration.GetCompletedTasks(tasks, completed);

            Assert.Equal(new Dictionary<TaskType, bool> { { TaskType.GoalReached, false }, { TaskType.TimeLimit, true } }, map);
            Assert.Equal(1, MissionTaskTypeConfiguration.GetCompletedTasksCount(tasks, completed));
            Assert.Empty(MissionTaskTypeConfiguration.GetCompletedTasks(TaskType.NoTask, completed));
        }
    }
}
