/*
 * Checks CalculationUtil's VAT arithmetic and its rounding modes. An Amount with net, VAT and
 * gross parts is built from any one of the three plus a rate given as a fraction, and rounding
 * applies to single values, whole Amounts and step sizes.
 */
using CyroNia.common.tfs;
using Xunit;

namespace GripsNow.Tests.Common
{
    public class CalculationTests
    {
        [Fact]
        public void VatAmountsFromGrossNetAndVat()
        {
            // 119 gross at 0.19 gives 119 / 1.19 = 100 net and 19 VAT; the precision of 9 decimal
            // places absorbs floating-point error.
            Amount fromGross = CalculationUtil.calculateAmountsFromGross(119, 0.19);
            Assert.Equal(100, fromGross.NetAmount, 9);
            Assert.Equal(19, fromGross.VatAmount, 9);

            Amount fromNet = CalculationUtil.calculateAmountsFromNet(100, 0.2);
            Assert.Equal(120, fromNet.GrossAmount, 9);

            Amount fromVat = CalculationUtil.calculateAmountsFromVat(20, 0.2);
            Assert.Equal(100, fromVat.NetAmount, 9);
            Assert.Equal(120, fromVat.GrossAmount, 9);

            Amount sum = CalculationUtil.calculateSum(new[] { fromGross, fromNet });
            Assert.Equal(239, sum.GrossAmount, 9);
        }

        [Fact]
        public void RoundingMethods()
        {
            Assert.Equal(8.41, CalculationUtil.roundAmount(8.403, 2, CalculationUtil.RoundingMethod.Up));
            Assert.Equal(8.40, CalculationUtil.roundAmount(8.409, 2, CalculationUtil.RoundingMethod.Down));
            // 10 gross at 0.19 is about 8.4034 net and 1.5966 VAT, which round to 8.40 and 1.60.
            Amount rounded = CalculationUtil.RoundAmount(CalculationUtil.calculateAmountsFromGross(10, 0.19), CalculationUtil.RoundingMethod.Math);
            Assert.Equal(8.40, rounded.NetAmount);
            Assert.Equal(1.60, rounded.VatAmount);
            // 1.25 lies exactly between the 0.5 steps 1.0 and 1.5, and the tie goes to 1.0;
            // rounding up takes 1.1 to the next step, 1.5.
            Assert.Equal(1.0m, CalculationUtil.roundAmountWithStep(1.25, 0.5, CalculationUtil.RoundingMethod.Math));
            Assert.Equal(1.5m, CalculationUtil.roundAmountWithStep(1.1, 0.5, CalculationUtil.RoundingMethod.Up));
        }
    }
}
