/*
 * Checks the phone type converter in both directions and the type label of a waiting account
 * application.
 */
using AccountApplication.Helper;
using AccountApplication.Model;
using Xunit;

namespace AccountApplication.Tests
{
    public class HelperTests
    {
        [Fact]
        public void PhoneTypeConverterMapsLabelsAndCodesBothWays()
        {
            Assert.Equal("3", "bookkeeper".PhoneTypeConverter(false));
            Assert.Equal("bookkeeper", Extensions.PhoneTypeConverter("3", true));
            Assert.Equal("7", "fax".PhoneTypeConverter(false));
            // Code 7 is written for "fax" but read back as "other", so the two directions are not
            // inverses; code 0 also reads as "other".
            Assert.Equal("other", "7".PhoneTypeConverter(true));
            Assert.Equal("other", "0".PhoneTypeConverter(true));
        }

        [Fact]
        public void WaitingApplicationLabelsItsType()
        {
            Assert.Equal("e-İrsaliye Saklama", new WaitingAccountApplication { ApplicationType = (int)ApplicationTypeEnum.DespatchArchive }.ApplicationTypeString);
            Assert.Equal("Tanımsız", new WaitingAccountApplication { ApplicationType = 12 }.ApplicationTypeString);
        }
    }
}
