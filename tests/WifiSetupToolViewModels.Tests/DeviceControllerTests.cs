using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.Services.DeviceSettings;
using WifiSetupTool.Services;
using Xunit;

namespace WifiSetupToolViewModels.Tests
{
    // The network device: the settings web service stand-in (stubs/DeviceSettings, a device on 127.0.0.2)
    // and the printer stand-in for SNMP (stubs/printer.sh start).
    public class DeviceControllerTests
    {
        private const string Device = "127.0.0.2";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own controller.
        /// </summary>
        private readonly DeviceController controller = new DeviceController();

        private static string Snmp(string tool, string args)
        {
            // -Oqv prints only the value. Callers pass " i 0" after the OID to set it, or "" to
            // read it.
            ProcessStartInfo info = new ProcessStartInfo(tool, "-v2c -c public -Oqv " + Device + " " + OID.IsWiFiOn + args) { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process process = Process.Start(info))
            {
                // Standard output is read to the end before WaitForExit. Waiting first could block
                // if the tool filled the pipe buffer.
                string output = process.StandardOutput.ReadToEnd().Trim();
                process.WaitForExit();
                return output;
            }
        }

        private USERTOKEN_ENTRY LoginAsAdmin()
        {
            DeviceController.LoginResult result;
            // Uses DEVICEADMIN mode and ignores the login result. A failed login gives a null
            // token, which the tests then pass on.
            return controller.LoginViaUserInput(Device, "Admin", "Admin", DeviceController.AuthMode.DEVICEADMIN, out result);
        }

        [Fact]
        public void AdminLoginLetsTheAccessPointBeSetUntilLogout()
        {
            AccessPoint accessPoint = new AccessPoint { SSID = "Office-WLAN", PreSharedKey = "secret-key" };
            DeviceController.LoginResult result;

            // This login uses LOCALADMIN mode, unlike LoginAsAdmin.
            USERTOKEN_ENTRY token = controller.LoginViaUserInput(Device, "Admin", "Admin", DeviceController.AuthMode.LOCALADMIN, out result);

            Assert.Equal(DeviceController.LoginResult.SUCCESS, result);
            Assert.True(controller.SetAccessPoint(token, Device, accessPoint));
            controller.Logout(token, Device);
            // After Logout the same token is refused, so the token stops working once it has been
            // ended on the device.
            Assert.False(controller.SetAccessPoint(token, Device, accessPoint));
        }

        [Theory]
        [InlineData(Device, "Admin", "wrong", DeviceController.LoginResult.AccessDenied)]
        [InlineData(Device, "guest", "guest", DeviceController.LoginResult.INSUFFICIENT_PRIVILEGES)]
        [InlineData("127.0.0.9", "Admin", "Admin", DeviceController.LoginResult.GENERIC_ERROR)]
        public void LoginFailsWithoutToken(string ip, string user, string password, DeviceController.LoginResult expected)
        {
            DeviceController.LoginResult result;

            Assert.Null(controller.LoginViaUserInput(ip, user, password, DeviceController.AuthMode.DEVICEADMIN, out result));
            Assert.Equal(expected, result);
        }

        [Fact]
        public void AccessPointListIsReadFromTheDeviceOnceItHasScanned()
        {
            DeviceWifiSettingsService service = new DeviceWifiSettingsService(true);
            List<AccessPoint> found = null;
            // found is read right after the fetch call, so the test expects the event before
            // FetchWirelessNetworksFromDevice returns.
            service.WirelessNetworkListDiscoverComplete += (sender, e) => found = e.AccessPoints;

            service.FetchWirelessNetworksFromDevice(LoginAsAdmin(), Device);

            Assert.Equal(new[] { "Office-WLAN", "Office-Guest", "Lab" }, found.Select(a => a.SSID));
            Assert.Equal("0012ab34cd58", found[2].BSSID);
        }

        [Fact]
        public void TurnOnWiFiSwitchesThePrinterWiFiOn()
        {
            // Sets the value to 0 first, so the following read shows what TurnOnWiFi changed. The
            // finally block sets it back to 0.
            Snmp("snmpset", " i 0");
            try
            {
                Assert.True(controller.TurnOnWiFi(LoginAsAdmin(), Device, DiscoveryParameters.Default));
                Assert.Equal("3", Snmp("snmpget", ""));
            }
            finally
            {
                Snmp("snmpset", " i 0");
            }
        }

        [Theory]
        [InlineData(false, Device)]
        [InlineData(true, "127.0.0.3")]
        public void TurnOnWiFiFailsWithoutTokenOrAnswer(bool loggedIn, string ip)
        {
            // Fails with a null token, and also with a valid token when no device answers on that
            // address.
            Assert.False(controller.TurnOnWiFi(loggedIn ? LoginAsAdmin() : null, ip, DiscoveryParameters.Default));
        }
    }
}
