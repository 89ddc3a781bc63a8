/*
 * Describes a mission's limits and which kinds of task it demands, stored as single-bit values
 * combined in MissionTaskTypeConfiguration.TaskTypes. GetCompletedTasks compares a required-task
 * mask with a completed-task mask, and GetCompletedTasksCount counts the completed entries of that
 * result.
 */
using System;
using System.Collections.Generic;

namespace RoverGo.CoreObjects.Divisioning {
    public class Mission {

        public int Id { get; set; }

        public int DivisionId { get; set; }

        public MissionTaskTypeConfiguration TaskTypesConf { get; set; }

        public float TimeLimitInSeconds { get; set; }

        public int HealthLimit { get; set; }

        public int WeightLimit { get; set; }

    }

    public class MissionTaskTypeConfiguration {

        public enum MissionTaskType {
            NoTask = 0x0,
            GoalReached = 0x1,
            TimeLimit = 0x2,
            HealthLimit  = 0x4,
            WeightLimit = 0x8,
        }
        public MissionTaskType TaskTypes;

        public static Dictionary<MissionTaskType, bool> GetCompletedTasks(MissionTaskType tasks, MissionTaskType completedTasks) {
            var completedTasksDictionary = new Dictionary<MissionTaskType, bool>();
            // Walks every enum value, but NoTask (0) never passes the mask test, so only required
            // single-bit tasks become keys. For tasks 0x3 and completed 0x2 the result is
            // GoalReached false and TimeLimit true, so the count is 1.
            foreach (MissionTaskType enumValue in Enum.GetValues(typeof(MissionTaskType))) {
                if ((tasks & enumValue) != 0) completedTasksDictionary.Add(enumValue, (completedTasks & enumValue) != 0);
            }
            return completedTasksDictionary;
        }

        public static int GetCompletedTasksCount(MissionTaskType tasks, MissionTaskType completedTasks) {
            int count = 0;
            foreach (var keyValuePair in GetCompletedTasks(tasks, completedTasks)) {
                if (keyValuePair.Value) count++;
            }
            return count;
        }
    }
}
