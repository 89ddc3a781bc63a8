using System;

namespace RoverGo.CoreObjects.Players {
    /// <summary>
    /// Contains the new and old star count of a player.
    /// </summary>
    public class StarsChangedEventArgs : EventArgs {
        public StarsChangedEventArgs(int newCount, int oldCount) {
            NewCount = newCount;
            OldCount = oldCount;
        }


        public int NewCount { get; }

        public int OldCount { get; }


        /// <summary>
        /// Positive when stars were gained, negative when stars were lost.
        /// </summary>
        public int Changement => NewCount - OldCount;
    }
}
