using Jalrovik.CSharp.Common.Models;
using Xunit;
using static Jalrovik.CSharp.Common.Helpers.Wlan;

namespace Jalrovik.CSharp.Common.Tests
{
    public class AccessPointTests
    {
        [Theory]
        [InlineData("Open", "Disable", Dot11CipherAlgorithm.None, "Open", "Disable")]
        [InlineData("Open", "WEP", Dot11CipherAlgorithm.WEP, "Open", "WEP")]
        [InlineData("WPA2/WPA-PSK", "Auto", Dot11CipherAlgorithm.TKIP, "WPA2/WPA-PSK", "Auto")]
        [InlineData("WPA2-PSK", "AES", Dot11CipherAlgorithm.CCMP, "WPA2-PSK", "AES")]
        [InlineData("WPA2-PSK", "AUTO", Dot11CipherAlgorithm.None, "WPA2-PSK", "Auto")]
        public void EncryptionTextMapsToCipher(string security, string encryption, Dot11CipherAlgorithm cipher, string shownSecurity, string shownEncryption)
        {
            AccessPoint accessPoint = new AccessPoint("00a0b1c2d3e4", "Office", security, encryption, -40);

            Assert.Equal(cipher, accessPoint.Encryption);
            Assert.Equal(shownSecurity, accessPoint.NetworkAuthenticationText);
            Assert.Equal(shownEncryption, accessPoint.EncryptionText);
        }

        [Theory]
        [InlineData("WPA2/WPA-PSK", Dot11AuthAlgorithm.WPAPSK)]
        [InlineData("WPA2-PSK", Dot11AuthAlgorithm.RSNA_PSK)]
        public void SecurityTextMapsToAuthentication(string security, Dot11AuthAlgorithm auth)
        {
            Assert.Equal(auth, new AccessPoint("00a0b1c2d3e4", "Office", security, "AES", -40).Security);
        }
    }
}
