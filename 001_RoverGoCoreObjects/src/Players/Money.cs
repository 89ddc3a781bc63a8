/*
 * An immutable money amount with value equality on TotalMoney. Arithmetic treats a null operand as
 * zero, while the ordering operators return false for null. ToString abbreviates large amounts
 * with K and M suffixes.
 */
namespace RoverGo.CoreObjects.Players {
    public class Money
    {
        private const int Million = 1000000;
        private const int Thousand = 1000;

        public Money(int totalMoney) {
            TotalMoney = totalMoney;
        }

        /// <summary>
        /// Each access builds a new instance, so callers never share one object.
        /// </summary>
        public static Money Zero => new Money( 0 );


        public int TotalMoney { get; }

        public override bool Equals(object obj) {
            if (ReferenceEquals( null, obj )) return false;
            if (ReferenceEquals( this, obj )) return true;
            if (obj.GetType() != GetType()) return false;
            return Equals( ( Money )obj );
        }

        public override int GetHashCode() {
            return TotalMoney;
        }

        public static bool operator ==(Money left, Money right) {
            return Equals( left, right );
        }

        public static bool operator !=(Money left, Money right) {
            return !Equals( left, right );
        }


        /// <summary>
        /// Subtraction is addition of the negation, so null minus m gives an amount of -m.
        /// </summary>
        public static Money operator -(Money first, Money second) {
            return first + -second;
        }

        public static Money operator +(Money first, Money second) {
            int firstAmount = first != null ? first.TotalMoney : 0;
            int secondAmount = second != null ? second.TotalMoney : 0;
            // This is plain int addition with no range handling of its own, so sums beyond int
            // range follow the build's overflow setting.
            int totalMoney = firstAmount + secondAmount;

            return new Money( totalMoney );
        }

        public static Money operator -(Money money) {
            int inverseAmount = money != null ? -money.TotalMoney : 0;
            return new Money( inverseAmount );
        }

        public static bool operator >=(Money left, Money right) {
            // These combine a strict comparison with ==. Two null values therefore count as both
            // >= and <= through object equality, even though > and < are false for them.
            return left > right || left == right;
        }

        public static bool operator <=(Money left, Money right) {
            return left < right || left == right;
        }


        public static bool operator >(Money left, Money right) {
            // A null on either side makes the result false, unlike + and -, which treat null as
            // zero.
            if (left == null || right == null) {
                return false;
            }
            return left.TotalMoney > right.TotalMoney;
        }

        public static bool operator <(Money left, Money right) {
            if (left == null || right == null) {
                return false;
            }
            return left.TotalMoney < right.TotalMoney;
        }


        public override string ToString() {
            // The thresholds are strict. 1000000 prints as $1000K and 1000 as $1000, while 2500
            // prints as $2.5K and 1234567 as $1.23M. The 0.## format keeps at most two decimals
            // and uses the current culture's separator.
            if (TotalMoney > Million) {
                double moneyInM = TotalMoney / ( double )Million;
                return $"${moneyInM:0.##}M";
            }
            if (TotalMoney > Thousand) {
                double moneyInK = TotalMoney / ( double )Thousand;
                return $"${moneyInK:0.##}K";
            }
            return $"${TotalMoney}";
        }


        protected bool Equals(Money other) {
            return TotalMoney == other.TotalMoney;
        }

    }
}
