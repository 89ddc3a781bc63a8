/*
 * Bundles a division with its top players, overview players and the local player for data-contract
 * serialization. It also exposes the division's all-time best drive and that player's name as
 * read-through properties.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Players;

namespace RoverGo.CoreObjects.Divisioning {
    [DataContract]
    public class DivisionInfo {
        [DataMember]
        public Division Division { get; set; }

        [DataMember]
        public List<Player> TopPlayers { get; set; }

        [DataMember]
        public List<Player> OverviewPlayers { get; set; }

        [DataMember]
        public Player Self { get; set; }

        /// <summary>
        /// Both pass-throughs read Division directly, so they throw while Division is null.
        /// </summary>
        public Drive AllTimeBestDrive => Division.AllTimeBestDrive;

        public string AllTimeBestDrivePlayerName => Division.NameOfAllTimeBestPlayer;
    }
}
