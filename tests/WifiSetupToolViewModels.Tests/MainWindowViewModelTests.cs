/*
 * Tests the main view model's parsing of the status monitor's mailslot answers, in network mode.
 * Answer builds one "@PJL INFO" line per OID, and Row groups the four lines for one access point
 * row. AccessPointsListResponse is filled directly, in the form the view model's own handler would
 * leave it, before the parsing methods run. IPAddressUtility is checked for reading a device
 * address from hex and for rejecting text that is not an IPv4 address.
 */
using System.Collections.Generic;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.ViewModels;
using WifiSetupToolViewModels.ViewModelHelpers;
using Xunit;

namespace WifiSetupToolViewModels.Tests
{
    // The main view model in network mode (USB mode starts the mailslot, Windows only): its parsing of the
    // status monitor's mailslot answers. PopulateClientToolMailSlotResponse names WPF's Application in its body,
    // so Mono cannot compile it: the answers are set as it leaves them.
    public class MainWindowViewModelTests
    {
        private static WifiSetupToolMainWindowViewModel NetworkModeVM()
        {
            // The view model built from ApplicationData's defaults is in network mode, as this
            // test class needs.
            return new WifiSetupToolMainWindowViewModel(new ApplicationData());
        }

        private static string Answer(string oid, string value)
        {
            return "@PJL INFO OBJ=\"" + oid + "\" STATUS=0 TYPE=OCTET VALUE=\"" + value + "\"";
        }

        private static List<string> Row(string bssid, string ssid, string security, string rssi)
        {
            // All four OIDs end in ".1", the index of the first row.
            return new List<string>
            {
                Answer(OID.AccessPointsBSSID + ".1", bssid), Answer(OID.AccessPointsSSID + ".1", ssid),
                Answer(OID.AccessPointsSecurity + ".1", security), Answer(OID.AccessPointsRSSI + ".1", rssi)
            };
        }

        [Fact]
        public void ModelNameIsReadFromItsHexValue()
        {
            // The quotes are replaced with spaces and trimmed away, leaving only the
            // dash-separated hex pairs for conversion.
            Assert.Equal("MA2000 GX", NetworkModeVM().ConvertFromHexToString("\"4D-41-32-30-30-30-20-47-58\"".Replace('"', ' ').Trim()));
        }

        [Fact]
        public void AccessPointRowsAreExtractedAndFoundByBssidOrSsid()
        {
            WifiSetupToolMainWindowViewModel vm = NetworkModeVM();
            vm.AccessPointsListResponse = new List<List<string>>
            {
                Row("0012AB34CD56", "4F6666696365", "4", "-45"),
                Row("", "", "0", "-90"),
                Row("0012AB34CD57", "4C6162", "1", "-70")
            };

            // Each row of answer lines is reduced to its four values, and the row with an empty
            // BSSID and an empty SSID is dropped. That is why three rows become two.
            vm.ExtractValuesFromReturnedAPInfo();

            Assert.Equal(2, vm.AccessPointsListResponse.Count);
            Assert.Equal(new[] { "0012AB34CD57", "4C6162", "1", "-70" }, vm.AccessPointsListResponse[1]);
            // BSSID lookup finds the second row kept, and SSID lookup finds the first. An unknown
            // BSSID, and an SSID that only matches the start of "4C6162", both give -1.
            Assert.Equal(1, vm.GetIndexOfSelectedAP("0012AB34CD57"));
            Assert.Equal(0, vm.GetIndexOfSelectedAPForManualSetup("4F6666696365"));
            Assert.Equal(-1, vm.GetIndexOfSelectedAP("001122334455"));
            Assert.Equal(-1, vm.GetIndexOfSelectedAPForManualSetup("4C61"));
        }

        [Theory]
        [InlineData("7F000002", true, "127.0.0.2")]
        [InlineData("7F0000", false, "127.0.0")]
        [InlineData("", false, "")]
        public void DeviceAddressIsReadFromItsHexForm(string hex, bool valid, string address)
        {
            IPAddressUtility utility = new IPAddressUtility(NetworkModeVM());

            // a second check reads only its own answer
            for (int check = 0; check < 2; check++)
            {
                Assert.Equal(valid, utility.IsIPAddressValidChecking(hex));
                Assert.Equal(address, utility.DeviceIPAddress);
            }
        }

        [Theory]
        [InlineData("10.0.0.256")]
        [InlineData(" ")]
        public void AddressOutOfRangeOrEmptyIsNoIPv4Address(string address)
        {
            Assert.False(new IPAddressUtility().IsAValidIPv4Address(address));
        }
    }
}
