/*
 * Holds the player's component counts, levels and physical tuning values. The three max-count
 * setters and the motor and rocket level setters raise events, but only when the stored value
 * actually changes. The float tuning values and DamageProtectionLevel are plain properties that
 * notify no one. CreateStartStateLevels supplies the values a new player starts with.
 */
using System;

namespace RoverGo.CoreObjects.Players {
    public class ComponentLevels {
        private int _maxSpringCount;
        private int _maxWheelCount;
        private int _maxRocketCount;
        private int _motorPowerLevel;
        private int _rocketThrustLevel;

        /// <summary>
        /// Each event is raised with EventArgs.Empty, so handlers must read the new value from the
        /// sender.
        /// </summary>
        public event EventHandler MaxWheelCountChanged;
        public event EventHandler MaxSpringCountChanged;
        public event EventHandler MaxRocketCountChanged;
        public event EventHandler WheelImageChanged;
        public event EventHandler RocketImageChanged;

        public int MaxWheelCount {
            get {
                return _maxWheelCount;
            }
            set {
                // This equality guard means assigning the current value, for example 2 when it is
                // already 2, raises nothing.
                if (_maxWheelCount != value) {
                    _maxWheelCount = value;
                    MaxWheelCountChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public int MaxSpringCount {
            get {
                return _maxSpringCount;
            }
            set {
                if (_maxSpringCount != value) {
                    _maxSpringCount = value;
                    MaxSpringCountChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public int MaxRocketCount {
            get {
                return _maxRocketCount;
            }
            set {
                if (_maxRocketCount != value) {
                    _maxRocketCount = value;
                    MaxRocketCountChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public float WheelGrip { get; set; }

        public float MotorTotalTorque { get; set; }

        public int MotorPowerLevel {
            get {
                return _motorPowerLevel;
            }
            set {
                if (_motorPowerLevel != value) {
                    _motorPowerLevel = value;
                    // A change of motor power level is announced through WheelImageChanged. No
                    // event reports the level change itself.
                    WheelImageChanged?.Invoke( this, EventArgs.Empty );
                }                
            }
        }

        public float MaxSpringStiffness { get; set; }

        public float DamageProtection { get; set; }

        public int DamageProtectionLevel { get; set; }

        public int RocketThrustLevel {
            get {
                return _rocketThrustLevel;
            }
            set {
                if (_rocketThrustLevel != value) {
                    _rocketThrustLevel = value;
                    // A change of rocket thrust level is announced through RocketImageChanged.
                    RocketImageChanged?.Invoke( this, EventArgs.Empty );
                }
            }
        }

        public float RocketThrustPower { get; set; }

        public float RocketBurnTime { get; set; }

        /// <summary>
        /// The initializer runs on a fresh object before anyone can subscribe, so no handler sees
        /// these assignments. Zero values also match the field defaults and pass no guard.
        /// </summary>
        public static ComponentLevels CreateStartStateLevels() {
            return new ComponentLevels {
                MaxWheelCount = 2,
                MaxSpringCount = 2,
                MaxRocketCount = 0,
                WheelGrip =  0.2f,
                MotorTotalTorque = 1,
                MotorPowerLevel = 0,
                MaxSpringStiffness = 7f,
                DamageProtection = 0.04f,
                DamageProtectionLevel = 0,
                RocketThrustLevel = 0,
                RocketThrustPower = 4,
                RocketBurnTime = 1.5f
            };
        }
    }
}
