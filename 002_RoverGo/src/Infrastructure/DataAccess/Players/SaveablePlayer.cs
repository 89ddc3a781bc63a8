/*
 * Maps a Player to a flat row of scalar columns for storage and back again. CreateFromPlayer
 * reduces the division to its id, the money to its total, the upgrading status to JSON text and
 * both division lists to comma-joined ids. ToPlayer reverses each step, but it needs the full list
 * of divisions to turn ids back into Division objects. Ids that match no given division are lost,
 * so a round trip keeps only the divisions that list still holds.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;

namespace RoverGo.Infrastructure.DataAccess.Players
{
    /// <summary>
    /// Stored row of the player. Divisions are kept by id, the upgrading status as JSON.
    /// </summary>
    public class SaveablePlayer
    {
        public SaveablePlayer()
        {
        }

        /// <summary>
        /// The table's primary key, so each player id has one row.
        /// </summary>
        [SQLite.PrimaryKey]
        public int Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Only the id is stored; ToPlayer resolves it with FirstOrDefault, which gives a null
        /// Division when no given division has this id.
        /// </summary>
        public int DivisionId { get; set; }
        /// <summary>
        /// Stored as Money.TotalMoney and rebuilt with new Money(Money).
        /// </summary>
        public int Money { get; set; }
        public int Stars { get; set; }
        public int RemainingRacesInCurrentShare { get; set; }
        public int Ranking { get; set; }
        public double RelativeRanking { get; set; }
        public bool HasEarnedMoneyFromRace { get; set; }
        /// <summary>
        /// JSON text of the UpgradingStatus. The text "null" reads back as null, which ToPlayer
        /// replaces with a fresh UpgradingStatus.
        /// </summary>
        public string UpgradingStatus { get; set; }
        /// <summary>
        /// Comma-joined division ids, for example "1,3", or an empty string when there are none.
        /// </summary>
        public string PractiseDivisionIds { get; set; }
        public string AlreadyPractisedDivisionIds { get; set; }

        public static SaveablePlayer CreateFromPlayer(Player player)
        {
            return new SaveablePlayer
            {
                Id = player.Id,
                Name = player.Name,
                DivisionId = player.Division.Id,
                Money = player.Money.TotalMoney,
                Stars = player.Stars,
                RemainingRacesInCurrentShare = player.RemainingRacesInCurrentShare,
                Ranking = player.Ranking,
                RelativeRanking = player.RelativeRanking,
                HasEarnedMoneyFromRace = player.HasEarnedMoneyFromRace,
                UpgradingStatus = JsonConvert.SerializeObject(player.UpgradingStatus),
                PractiseDivisionIds = JoinIds(player.PractiseDivisions),
                AlreadyPractisedDivisionIds = JoinIds(player.AlreadyPractisedDivisions)
            };
        }

        public Player ToPlayer(IList<Division> divisions)
        {
            var player = new Player
            {
                Id = Id,
                Name = Name,
                Division = divisions.FirstOrDefault(d => d.Id == DivisionId),
                Money = new Money(Money),
                Stars = Stars,
                RemainingRacesInCurrentShare = RemainingRacesInCurrentShare,
                Ranking = Ranking,
                RelativeRanking = RelativeRanking,
                HasEarnedMoneyFromRace = HasEarnedMoneyFromRace,
                UpgradingStatus = JsonConvert.DeserializeObject<UpgradingStatus>(UpgradingStatus) ?? new UpgradingStatus(),
                AlreadyPractisedDivisions = FindDivisions(AlreadyPractisedDivisionIds, divisions)
            };
            // Practise divisions are handed over through SetPractiseDivisions after the player is
            // built, not in the initializer.
            player.SetPractiseDivisions(FindDivisions(PractiseDivisionIds, divisions));
            return player;
        }

        private static string JoinIds(IEnumerable<Division> divisions)
        {
            // Divisions with ids 2 and 5 give "2,5", and no divisions give an empty string.
            return string.Join(",", divisions.Select(d => d.Id));
        }

        private static List<Division> FindDivisions(string ids, IList<Division> divisions)
        {
            // A null or empty text gives no ids, because "".Split(',') yields one empty piece,
            // which the length filter drops. "2,5" gives [2, 5]. A piece that is not a whole
            // number makes int.Parse throw.
            var wanted = (ids ?? "").Split(',').Where(id => id.Length > 0).Select(int.Parse).ToList();
            // The result follows the order of divisions, not the stored order: ids "5,2" with
            // divisions [2, 5] give [2, 5]. Each given division appears at most once.
            return divisions.Where(d => wanted.Contains(d.Id)).ToList();
        }
    }
}
