/*
 * Checks that Money arithmetic gives new values and counts a null operand as zero. It also checks
 * that comparisons use the amount and that ToString shortens large amounts with K and M suffixes.
 */
using RoverGo.CoreObjects.Players;
using Xunit;

namespace RoverGo.Tests.CoreObjects
{
    public class MoneyTests
    {
        [Fact]
        public void ArithmeticMakesNewAmountsAndCountsNullAsZero()
        {
            var a = new Money(700);
            var b = new Money(200);

            Assert.Equal(900, (a + b).TotalMoney);
            Assert.Equal(500, (a - b).TotalMoney);
            Assert.Equal(-700, (-a).TotalMoney);
            Assert.Equal(700, (a + null).TotalMoney);
            Assert.Equal(-200, (null - b).TotalMoney);
            // a still holds 700 after the operations above, so the operators return new Money
            // values and leave their operands unchanged.
            Assert.Equal(700, a.TotalMoney);
        }

        [Fact]
        public void ComparisonsUseTheAmountAndNullIsOnlyEqualToNull()
        {
            Money none = null;
            Assert.True(new Money(5) == new Money(5));
            Assert.True(new Money(5) != new Money(6));
            Assert.True(new Money(6) > new Money(5));
            Assert.True(new Money(5) < new Money(6));
            Assert.True(new Money(5) >= new Money(5));
            Assert.True(new Money(5) <= new Money(6));
            Assert.False(new Money(5) > none);
            Assert.False(none < new Money(5));
            Assert.False(new Money(5) >= none);
            // Comparing a value with null gives false either way, yet null >= null is true, so
            // null counts as equal only to null.
            Assert.True(none >= null);
            Assert.Equal(Money.Zero, new Money(0));
            Assert.Equal(new Money(3).GetHashCode(), new Money(3).GetHashCode());
        }

        [Theory]
        [InlineData(999, "$999")]
        [InlineData(1000, "$1000")]
        [InlineData(1500, "$1.5K")]
        [InlineData(2500000, "$2.5M")]
        public void ToStringShortensThousandsAndMillions(int amount, string expected)
        {
            Assert.Equal(expected, new Money(amount).ToString());
        }
    }
}
