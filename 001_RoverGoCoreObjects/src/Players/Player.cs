/*
 * Holds a player's identity, division, best drive, ranking, remaining races, money, stars,
 * upgrades and practise divisions. Only the members marked DataMember take part in data-contract
 * serialization; money, stars, upgrades, component levels and practise divisions do not. Most
 * mutable values raise change events only when the new value differs from the old, and
 * DeleteListenersFromEvents clears all of those handlers at once. Equality and hashing depend on
 * Id alone.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using RoverGo.CoreObjects.Drives;
using RoverGo.CoreObjects.Divisioning;

namespace RoverGo.CoreObjects.Players {
    [DataContract]
    public class Player
    {
        private ComponentLevels _componentLevels;
        private bool _hasEarnedMoneyFromRace;
        private Money _money;
        private List<Division> _practiseDivisions;
        private int _stars;
        public static int DefaultCountOfRacesInShare = 20;
        private int _remainingRacesInCurrentShare;
        private Drive _bestDrive;

        /// <summary>
        /// Only AlreadyPractisedDivisions is created here. _practiseDivisions stays null until
        /// SetPractiseDivisions runs, so PractiseDivisions and AddPractiseDivision require that
        /// call first.
        /// </summary>
        public Player() {
            AlreadyPractisedDivisions = new List<Division>();
        }

        public event EventHandler MoneyChanged;
        public event EventHandler<StarsChangedEventArgs> StarsChanged;
        public event EventHandler PractiseDivisionsChanged;
        public event EventHandler HasEarnedMoneyFromRaceChanged;
        public event EventHandler RemainingRacesChanged;
        
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Division Division { get; set; }

        [DataMember]
        public Drive BestDrive {
            get {
                return _bestDrive;
            }
            set {
                // Assigning a drive also caches its elapsed time, or null for a null drive. Later
                // changes made directly on the drive object do not update the cache.
                _bestDrive = value;
                ElapsedTimeOfBestDrive = _bestDrive?.ElapsedTime;
            }
        }

        /// <summary>
        /// The private setter leaves assigning BestDrive as the only way to change this value,
        /// which keeps the two in step.
        /// </summary>
        [DataMember]
        public TimeSpan? ElapsedTimeOfBestDrive { get; private set; }
           
        [DataMember]
        public int RemainingRacesInCurrentShare {
            get {
                return _remainingRacesInCurrentShare;
            }
            set {
                // Assigning the current count again raises nothing.
                if (_remainingRacesInCurrentShare != value) {
                    _remainingRacesInCurrentShare = value;
                    RemainingRacesChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        [DataMember]
        public int Ranking { get; set; }

        [DataMember]
        public double RelativeRanking { get; set; }

        public bool HasEarnedMoneyFromRace {
            get {
                return _hasEarnedMoneyFromRace;
            }
            set {
                if (_hasEarnedMoneyFromRace != value) {
                    _hasEarnedMoneyFromRace = value;
                    HasEarnedMoneyFromRaceChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public Money Money {
            get {
                return _money;
            }
            set {
                // The comparison uses Money's value equality, so assigning a new Money with the
                // same amount raises no MoneyChanged.
                if (_money != value) {
                    _money = value;
                    MoneyChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public int Stars {
            get {
                return _stars;
            }
            set {
                if (_stars != value) {
                    // The old count is captured before it is overwritten, so going from 3 to 5
                    // stars reports NewCount 5 and OldCount 3.
                    int oldStars = _stars;
                    _stars = value;
                    StarsChangedEventArgs args = new StarsChangedEventArgs( value, oldStars );
                    StarsChanged?.Invoke( this, args );
                }
            }
        }

        public UpgradingStatus UpgradingStatus { get; set; }

        public ComponentLevels ComponentLevels {
            get {
                // The start levels are created on the first read and kept. With no setter, every
                // caller and subscriber works on the same instance.
                return _componentLevels ?? ( _componentLevels = ComponentLevels.CreateStartStateLevels() );
            }
        }


        /// <summary>
        /// Each read wraps the live list in a new read-only view, so additions made later through
        /// AddPractiseDivision show through existing views.
        /// </summary>
        public ReadOnlyCollection<Division> PractiseDivisions => new ReadOnlyCollection<Division>( _practiseDivisions );

        public List<Division> AlreadyPractisedDivisions { get; set; }

        public void SetPractiseDivisions(IEnumerable<Division> divisions) {
            // The input is copied into a new list, and no PractiseDivisionsChanged is raised; only
            // AddPractiseDivision notifies.
            _practiseDivisions = divisions.ToList();
        }

        public void AddPractiseDivision(Division division) {
            // Contains uses Division equality by Id, so another instance with an Id already
            // present is neither added nor announced.
            if (!_practiseDivisions.Contains( division )) {
                _practiseDivisions.Add( division );
                PractiseDivisionsChanged?.Invoke( this, EventArgs.Empty );
            }
        }

        public void CopyRankings(Player other) {
            Ranking = other.Ranking;
            RelativeRanking = other.RelativeRanking;
        }

        /// <summary>
        /// Clears the handlers of all five Player events. Handlers attached to ComponentLevels
        /// events are left untouched.
        /// </summary>
        public void DeleteListenersFromEvents() {
            StarsChanged = null;
            MoneyChanged = null;
            PractiseDivisionsChanged = null;
            HasEarnedMoneyFromRaceChanged = null;
            RemainingRacesChanged = null;
        }

        protected bool Equals(Player other) {
            // Two Player objects with the same Id are equal and hash alike, whatever their other
            // state. == with both sides null is true.
            return Id == other.Id;
        }

        public override bool Equals(object obj) {
            if (ReferenceEquals( null, obj )) return false;
            if (ReferenceEquals( this, obj )) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals( ( Player )obj );
        }

        public override int GetHashCode() {
            return Id;
        }

        public static bool operator ==(Player left, Player right) {
            return Equals( left, right );
        }

        public static bool operator !=(Player left, Player right) {
            return !Equals( left, right );
        }
    }
}
