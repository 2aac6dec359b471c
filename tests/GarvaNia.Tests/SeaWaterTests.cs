using Xunit;

namespace GarvaNia.Tests
{
    public class SeaWaterTests
    {
        // The EOS-80 check values are given for IPTS-68 temperatures; the library takes ITS-90
        // and multiplies by 1.00024, so the tests pass T68 / 1.00024.
        static decimal Its90(decimal t68)
        {
            return t68 / 1.00024m;
        }

        [Fact]
        public void StandardSeawaterConductivityGivesSalinity35()
        {
            Assert.Equal(35.0, (double)SeaWater_3_31.Conductivity2Salt(4.2914m, Its90(15m), 0m), 3);
            // The PSS-78 check value: R = 1.888091 at 40 degC (IPTS-68) and 10000 dbar is S = 40.
            Assert.Equal(40.0, (double)SeaWater_3_31.Conductivity2Salt(1.888091m * 4.2914m, Its90(40m), 10000m), 3);
        }

        [Fact]
        public void DensityMatchesTheEos80CheckValues()
        {
            Assert.Equal(999.96675, (double)SeaWater_3_31.Salt2Density(0m, Its90(5m), 0m), 4);
            Assert.Equal(1027.67547, (double)SeaWater_3_31.Salt2Density(35m, Its90(5m), 0m), 4);
            Assert.Equal(1062.53817, (double)SeaWater_3_31.Salt2Density(35m, Its90(25m), 10000m), 4);
        }

        [Fact]
        public void ConductivityGivesTheDensityOfItsSalinity()
        {
            Assert.Equal((double)SeaWater_3_31.Salt2Density(35m, 15m, 0m), (double)SeaWater_3_31.Conductivity2Density(4.2914m, 15m, 0m), 2);
        }

        [Fact]
        public void NegativeConductivityGivesTheSentinel()
        {
            Assert.Equal(-99999m, SeaWater_3_31.Conductivity2Salt(-1m, 15m, 0m));
            Assert.Equal(-99999m, SeaWater_3_31.Conductivity2Density(-1m, 15m, 0m));
        }
    }
}
