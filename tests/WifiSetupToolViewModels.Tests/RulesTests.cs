/*
 * Tests the Wi-Fi key validators and the Sort comparer. WEP keys must be 5 or 13 characters, or 10
 * or 26 hex digits. Pre-shared keys must be 8 to 63 characters, or exactly 64 hex digits. In both
 * validators a non-ASCII letter makes a key invalid. Sort compares devices by the numeric value of
 * their IP addresses, and address ranges by their end address.
 */
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.ViewModelHelpers;
using Xunit;

namespace WifiSetupToolViewModels.Tests
{
    public class RulesTests
    {
        [Theory]
        [InlineData("ghijk", true)]
        [InlineData("ghijkl", false)]
        [InlineData("0123456789", true)]
        [InlineData("012345678", false)]
        [InlineData("ghij\u00e9", false)]
        public void WEPKeyIsFiveOrThirteenCharactersOrTenOrTwentySixHexDigits(string key, bool valid)
        {
            Assert.Equal(valid, new InputValidators().WEPValidator(key));
        }

        [Theory]
        [InlineData("password", true)]
        [InlineData("passwor", false)]
        [InlineData("p\u00e4ssword", false)]
        [InlineData("0000000000000000000000000000000000000000000000000000000000000000", true)]
        [InlineData("00000000000000000000000000000000000000000000000000000000000000000", false)]
        public void PreSharedKeyIsEightToSixtyThreeCharactersOrSixtyFourHexDigits(string key, bool valid)
        {
            // "password" has 8 characters and is valid, while 7 are not. Sixty-four zeros are
            // valid as hex, while 65 are not.
            Assert.Equal(valid, new InputValidators().PresharedKeyValidator(key));
        }

        [Theory]
        [InlineData(ListSortDirection.Ascending, new[] { "9.0.0.1", "10.0.0.2", "10.0.0.10" })]
        [InlineData(ListSortDirection.Descending, new[] { "10.0.0.10", "10.0.0.2", "9.0.0.1" })]
        public void DevicesSortByIPNumerically(ListSortDirection direction, string[] expected)
        {
            ArrayList devices = new ArrayList { new Device("M", "10.0.0.10", "a"), new Device("M", "9.0.0.1", "b"), new Device("M", "10.0.0.2", "c") };
            // SetIsDevice makes the comparer compare devices by their IP address.
            Sort sort = new Sort(direction);
            sort.SetIsDevice();

            devices.Sort(sort);

            Assert.Equal(expected, devices.Cast<Device>().Select(d => d.IP));
        }

        [Fact]
        public void RangesSortByTheirEndAddress()
        {
            ArrayList ranges = new ArrayList { new IPRange("10.0.0.1", "10.0.0.20"), new IPRange("10.0.0.5", "10.0.0.9") };
            Sort sort = new Sort(ListSortDirection.Ascending);
            sort.SetIsNetworkSegment(false);

            ranges.Sort(sort);

            Assert.Equal("10.0.0.9", ((IPRange)ranges[0]).LastIP);
        }
    }
}
