/*
 * Maps a finishing rank to a configured reward amount and pays nothing when there were too few
 * opponents.
 */
namespace RoverGo.CoreObjects.Divisioning {
    public class DivisionRewardConfiguration {
        private const int MinimalOpponentCount = 3;

        public int RewardOfFirst { get; set; }

        public int RewardOfSecond { get; set; }

        public int RewardOfThird { get; set; }

        public int RewardOfFourth { get; set; }

        public int RewardOfMissionTask { get; set; }


        /// <summary>
        /// Returns 0 when opponentCount is below 3 or the ranking is outside 1 to 4. For example,
        /// ranking 2 with 3 opponents yields RewardOfSecond, but with 2 opponents it yields 0.
        /// </summary>
        public int GetRewardForRanking(int ranking, int opponentCount) {
            if (opponentCount < MinimalOpponentCount) {
                return 0;
            }
            switch (ranking) {
                case 1:
                    return RewardOfFirst;

                case 2:
                    return RewardOfSecond;

                case 3:
                    return RewardOfThird;

                case 4:
                    return RewardOfFourth;

                default:
                    return 0;
            }
        }
    }
}
