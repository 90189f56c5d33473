/*
 * Holds one wireless access point's identity, security and cipher settings, keys and signal
 * strength, built either from a native WLAN scan record or from display texts. The scan-record
 * constructors take the auth and cipher algorithms straight from the record, while the text-only
 * constructor first swaps a few raw device labels for resource strings and then maps those texts
 * onto the algorithm enums. After construction the label texts and the enum fields are stored
 * separately, and no setter keeps them in step.
 */
using System;
using System.Data;
using System.Text;
using static Jalrovik.CSharp.Common.Helpers.Wlan;
using HelperClasses.Properties;

namespace Jalrovik.CSharp.Common.Models
{
    public class AccessPoint
    {
        #region Variables for Access Point
        // Default RSSI value for access point.
        private const int DEFAULT_RSSI = -100; //RSSI not available.

        // Access point name.
        private String ssid;

        // Access point ID.
        private String bssid;

        // Security setting of the access point.
        private Dot11AuthAlgorithm security;

        // Encryption setting of the access point.
        private Dot11CipherAlgorithm encryption;

        // Encryption key value for WEP
        private String wepKey;

        // Encryption pass phase for WAP key.
        private string preSharedKey;
        #endregion

        #region Variables for SetAPOIDListActivity
        // Received signal strength indication.
        private int rssi = DEFAULT_RSSI;

        // Network authentication status.
        private int networkAuthIndex;

        // WEP encryption status.
        private int wepEncryptionIndex;

        private int wepEncryptionIndexNum;

        // Encryption status on Service Center(WPA AES).
        private int encryptionIndex;

        private String networkAuthenticationText;

        private String encryptionText;
        #endregion

        #region AccessPoint Constructors
        /// <summary>
        /// Creates new access point.
        /// </summary>
        public AccessPoint()
        {
            // The default instance is an open, unencrypted network with a zeroed BSSID and no
            // signal reading; its labels are raw literals, not resource strings.
            bssid = "000000000000";
            ssid = string.Empty;
            security = Dot11AuthAlgorithm.Open80211;
            encryption = Dot11CipherAlgorithm.None;
            rssi = DEFAULT_RSSI;
            networkAuthenticationText = "Open";
            encryptionText = "None";
            wepKey = string.Empty;
            preSharedKey = string.Empty;
        }

        /// <summary>
        /// Creates new access point.
        /// </summary>
        /// <param name="bssid">Access point ID.</param>
        /// <param name="network">Available network</param>
        public AccessPoint(string bssid, WlanAvailableNetwork network)
            : this(
                bssid,
                Encoding.ASCII.GetString(network.dot11Ssid.SSID, 0, (int)network.dot11Ssid.SSIDLength),
                network,
                string.Empty,
                string.Empty,
                DEFAULT_RSSI)
        {
        }

        /// <summary>
        /// Creates new access point.
        /// </summary>
        /// <param name="bssid">Access point ID.</param>
        /// <param name="ssid">Access point name.</param>
        /// <param name="network">Available network</param>
        /// <param name="networkAuthenticationText">Security setting of the access point.</param>
        /// <param name="encryptionText">Encryption setting of the access point.</param>
        public AccessPoint(string bssid, string ssid, WlanAvailableNetwork network, String networkAuthenticationText, String encryptionText, int rssi)
        {
            // Auth and cipher come from the scan record's defaults; the text arguments are stored
            // as given and never parsed, so they can disagree with Security and Encryption.
            this.bssid = bssid;
            // When reached from the scan-record constructor, ssid is the first SSIDLength bytes of
            // the record's SSID buffer decoded as ASCII.
            this.ssid = ssid;
            security = network.dot11DefaultAuthAlgorithm;
            encryption = network.dot11DefaultCipherAlgorithm;
            this.networkAuthenticationText = networkAuthenticationText;
            this.encryptionText = encryptionText;
            this.rssi = rssi;
            wepKey = "";
            preSharedKey = "";
        }

        /// <summary>
        /// Creates new access point.
        /// </summary>
        /// <param name="bssid">Access point ID.</param>
        /// <param name="ssid">Access point name.</param>
        /// <param name="networkAuthenticationText">Security setting of the access point.</param>
        /// <param name="encryptionText">Encryption setting of the access point.</param>
        public AccessPoint(string bssid, string ssid, String networkAuthenticationText, String encryptionText, int rssi)
        {
            this.bssid = bssid;
            this.ssid = ssid;
            this.networkAuthenticationText = networkAuthenticationText;
            this.encryptionText = encryptionText;
            // Order matters: raw device labels must become resource strings first, because the two
            // setters below only recognise resource strings. Example: encryptionText "AUTO"
            // becomes the Auto resource text, which then maps to TKIP; "Disable" becomes the
            // Disable resource text, matches nothing, and ends as None. Both texts must be
            // non-null, since Equals is called on them.
            TranslateUntranslatedStrings();
            // If no security text matches, Security keeps the enum's default value, because this
            // constructor does not assign it beforehand.
            SetSecurityFromText(this.networkAuthenticationText);
            SetEncryptionFromText(this.encryptionText);
            this.rssi = rssi;
            wepKey = "";
            preSharedKey = "";
        }
        #endregion

        #region Private AccessPoints methods

        /// <summary>
        /// Set the encryption from its text
        /// </summary>
        /// <param name="encryptionText">Encryption text.</param>
        private void SetEncryptionFromText(String encryptionText)
        {
            // Comparisons are exact and case-sensitive against resource strings; any unmatched
            // text, including the Disable label, falls through to None, so Encryption is always
            // assigned.
            if (encryptionText.Equals(Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP))
            {
                // WEP is stored as the WEP cipher flag combined with UseGroup.
                Encryption = Dot11CipherAlgorithm.UseGroup | Dot11CipherAlgorithm.WEP;
                return;
            }

            if (encryptionText.Equals(Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto))
            {
                // The Auto label is mapped to TKIP.
                Encryption = Dot11CipherAlgorithm.TKIP;
                return;
            }

            if (encryptionText.Equals(Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES))
            {
                Encryption = Dot11CipherAlgorithm.CCMP;
                return;
            }

            Encryption = Dot11CipherAlgorithm.None;

        }


        /// <summary>
        /// Set the security from its text
        /// </summary>
        /// <param name="securityText">Network Authentication text.</param>
        private void SetSecurityFromText(String securityText)
        {
            // The mixed WPA2/WPA PSK label maps to WPAPSK and the WPA2 PSK label to RSNA_PSK; no
            // other text changes Security, so the Open label leaves it untouched.
            if (securityText.Equals(Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK))
            {
                Security = Dot11AuthAlgorithm.WPAPSK;
                return;
            }

            if (securityText.Equals(Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK))
            {
                Security = Dot11AuthAlgorithm.RSNA_PSK;
                return;
            }

            if (securityText.Equals(Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK))
            {
                Security = Dot11AuthAlgorithm.WPAPSK;
            }
        }

        private void TranslateUntranslatedStrings()
        {
            // Only the exact literals "Open", "AUTO" and "Disable" are replaced; other texts pass
            // through unchanged. The network-auth check always runs, while the return after AUTO
            // only skips the Disable check, which could not match anyway.
            if (networkAuthenticationText.Equals("Open"))
            {
                networkAuthenticationText = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
            }

            if (encryptionText.Equals("AUTO"))
            {
                encryptionText = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                return;
            }

            if (encryptionText.Equals("Disable"))
            {
                encryptionText = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable;
            }
         }
        #endregion

        #region SSID Methods
        /// <summary>
        /// Getter and setter for the SSID
        /// </summary>
        public string SSID
        {
            get
            {
                return ssid;
            }
            set
            {
                ssid = value;
            }
        }

        public string BSSID
        {
            get
            {
                return bssid;
            }
            set
            {
                bssid = value;
            }
        }

        public Dot11AuthAlgorithm Security
        {
            get
            {
                return security;
            }
            set
            {
                security = value;
            }
        }

        public Dot11CipherAlgorithm Encryption
        {
            get
            {
                return encryption;
            }
            set
            {
                encryption = value;
            }
        }

        /// <summary>
        /// Every constructor starts both keys as empty strings; nothing in this class fills them.
        /// </summary>
        public string WEPKey
        {
            get
            {
                return wepKey;
            }
            set
            {
                wepKey = value;
            }
        }

        public string PreSharedKey
        {
            get
            {
                return preSharedKey;
            }
            set
            {
                preSharedKey = value;
            }
        }

        /// <summary>
        /// Holds -100, the no-signal marker, unless a constructor or caller supplies a value.
        /// </summary>
        public int RSSI
        {
            get
            {
                return rssi;
            }
            set
            {
                this.rssi = value;
            }
        }

        /// <summary>
        /// These index fields start at zero and are plain storage; nothing in this class reads or
        /// derives them.
        /// </summary>
        public int NetworkAuthIndex
        {
            get
            {
                return networkAuthIndex;
            }
            set
            {
                this.networkAuthIndex = value;
            }
        }

        public int WepEncryptionIndex
        {
            get
            {
                return wepEncryptionIndex;
            }
            set
            {
                this.wepEncryptionIndex = value;
            }
        }

        public int EncryptionIndex
        {
            get
            {
                return this.encryptionIndex;
            }
            set
            {
                this.encryptionIndex = value;
            }
        }

        public int WepEncryptionIndexNum
        {
            get
            {
                return this.wepEncryptionIndexNum;
            }
            set
            {
                this.wepEncryptionIndexNum = value;
            }
        }

        /// <summary>
        /// Changing this text does not update Security, and EncryptionText likewise leaves
        /// Encryption as it is; only the five-argument constructor derives the enums from the
        /// texts.
        /// </summary>
        public string NetworkAuthenticationText
        {
            get
            {
                return this.networkAuthenticationText;
            }
            set
            {
                this.networkAuthenticationText = value;
            }
        }

        public string EncryptionText
        {
            get
            {
                return this.encryptionText;
            }
            set
            {
                this.encryptionText = value;
            }
        }

        #endregion
    }
}
