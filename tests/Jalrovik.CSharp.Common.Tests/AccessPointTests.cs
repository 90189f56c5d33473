/*
 * Checks that AccessPoint's text constructor maps a security text and an encryption text to the
 * authentication and cipher enums, and back to the texts that are shown. The last two rows show
 * that "AUTO" selects the same cipher as "Auto" and is shown as "Auto". The first two rows show
 * that "Auto" selects TKIP under WPA2/WPA-PSK as well as under WPA2-PSK.
 */
using Jalrovik.CSharp.Common.Models;
using Xunit;
using static Jalrovik.CSharp.Common.Helpers.Wlan;

namespace Jalrovik.CSharp.Common.Tests
{
    public class AccessPointTests
    {
        // The text constructor sets no authentication for "Open": it stays at its default.
        [Theory]
        [InlineData("Open", "Disable", default(Dot11AuthAlgorithm), Dot11CipherAlgorithm.None, "Open", "Disable")]
        [InlineData("Open", "WEP", default(Dot11AuthAlgorithm), Dot11CipherAlgorithm.WEP, "Open", "WEP")]
        [InlineData("WPA2/WPA-PSK", "Auto", Dot11AuthAlgorithm.WPAPSK, Dot11CipherAlgorithm.TKIP, "WPA2/WPA-PSK", "Auto")]
        [InlineData("WPA2-PSK", "AES", Dot11AuthAlgorithm.RSNA_PSK, Dot11CipherAlgorithm.CCMP, "WPA2-PSK", "AES")]
        [InlineData("WPA2-PSK", "AUTO", Dot11AuthAlgorithm.RSNA_PSK, Dot11CipherAlgorithm.TKIP, "WPA2-PSK", "Auto")]
        public void SecurityAndEncryptionTextMapToAuthenticationAndCipher(string security, string encryption, Dot11AuthAlgorithm auth, Dot11CipherAlgorithm cipher, string shownSecurity, string shownEncryption)
        {
            // Only the security and encryption arguments differ from row to row; the other
            // arguments are the same in every case.
            AccessPoint accessPoint = new AccessPoint("00a0b1c2d3e4", "Office", security, encryption, -40);

            Assert.Equal(auth, accessPoint.Security);
            Assert.Equal(cipher, accessPoint.Encryption);
            Assert.Equal(shownSecurity, accessPoint.NetworkAuthenticationText);
            Assert.Equal(shownEncryption, accessPoint.EncryptionText);
        }
    }
}
