/*
 * Carries what the client loads at startup: all divisions, the player, how the player's division
 * changed, and online state. Only AllDivisions and Player are data members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RoverGo.CoreObjects.Divisioning;
using RoverGo.CoreObjects.Players;

namespace RoverGo.CoreObjects {
    [DataContract]
    public class StartupData {
        public bool WasOnlineBeforeStartedLoading { get; set; } = false;

        /// <summary>
        /// DivisionChangingStatus keeps its default, Unchanged, and IsOffline stays false until
        /// they are assigned.
        /// </summary>
        public StartupData(IList<Division> allDivisions, Player player) {
            AllDivisions = allDivisions;
            Player = player;
        }

        [DataMember]
        public IList<Division> AllDivisions { get; set; }

        [DataMember]
        public Player Player { get; set; }

        public DivisionChangingStatus DivisionChangingStatus { get; set; }

        public bool IsOffline { get; set; }
    }
}
