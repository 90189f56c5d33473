/*
 * Builds a list of nearby Wi-Fi access points from one of two sources. The first is the PC's own
 * WLAN interfaces, scanned in the constructor when fetchFromDevice is false. The second is a
 * remote device queried through DeviceSettingService by FetchWirelessNetworksFromDevice. Both
 * paths fill the shared AccessPoints list, and the PC path also sets CurrentAccessPoint to the
 * network the PC is associated with. The device path opens an enumeration handle on the device and
 * polls it while the device reports busy. It turns each returned entry into an AccessPoint through
 * MapAccessPointSettings, releases the handle, then raises WirelessNetworkListDiscoverComplete.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.ComponentModel;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Services.DeviceSettings;

namespace WifiSetupTool.Services
{
    public class DeviceWifiSettingsService
    {
        #region Fields
        /// <summary>
        /// Handler signature for the discovery-complete event; the args are built from AccessPoints
        /// at 224.
        /// </summary>
        public delegate void ChangedEventHandler(object sender, FoundWirelessNetworkListArgs e);
        /// <summary>
        /// Raised only at the end of FetchWirelessNetworksFromDevice, whether the fetch succeeded,
        /// failed or threw, but not when the user token is null; the PC scan never raises it.
        /// </summary>
        public event ChangedEventHandler WirelessNetworkListDiscoverComplete;

        /// <summary>
        /// Written only by the PC scan, when a listed SSID matches the connected one; it stays null
        /// otherwise, and the device fetch never sets it.
        /// </summary>
        private AccessPoint currentAccessPoint;
        private List<AccessPoint> accessPoints;
        private LoggerService Log;
        #endregion

        #region Constructor
        /// <summary>
        /// When fetchFromDevice is true nothing is scanned here, and the caller must call
        /// FetchWirelessNetworksFromDevice to fill AccessPoints. When false, the PC scan runs
        /// synchronously inside the constructor, and its failures are only logged.
        /// </summary>
        public DeviceWifiSettingsService(bool fetchFromDevice)
        {
            // Created before the scan because the scan logs throughout.
            Log = new LoggerService(typeof(DeviceWifiSettingsService));

            if (fetchFromDevice == false)
            {
                FetchWirelessNetworksFromClientPC();
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Created lazily so that the Clear and Add calls never see null. The same instance is
        /// returned every time and handed to event subscribers, so a later fetch clears and refills
        /// the list they already hold.
        /// </summary>
        public List<AccessPoint> AccessPoints
        {
            get
            {
                if (this.accessPoints == null)
                {
                    accessPoints = new List<AccessPoint>();
                }

                return accessPoints;
            }
        }

        public AccessPoint CurrentAccessPoint
        {
            get
            {
                return this.currentAccessPoint;
            }
            private set
            {
                this.currentAccessPoint = value;
            }
        }
        #endregion

        #region Non-Public Methods
        /// <summary>
        /// Hex-encodes each byte as two lowercase digits with no separator, e.g. {0x00, 0x1A, 0xFF}
        /// gives "001aff". A null array gives a size of 0, so the loop is skipped and the result is
        /// an empty string rather than an exception.
        /// </summary>
        private string GetStringForBSSID(byte[] bytes)
        {
            uint bufSize = bytes == null ? 0 : (uint)bytes.Length;
            var strArr = new string[bufSize];
            for (int i = 0; i < bufSize; i++)
            {
                strArr[i] = bytes[i].ToString("x2");
            }
            return string.Join("", strArr);
        }

        /// <summary>
        /// Decodes only the first SSIDLength bytes of the SSID buffer as ASCII. Bytes above 0x7F
        /// come out as '?', so two SSIDs that differ only in such bytes produce the same dictionary
        /// key at 114.
        /// </summary>
        private string GetStringForSSID(Wlan.Dot11Ssid ssid)
        {
            return Encoding.ASCII.GetString(ssid.SSID, 0, (int)ssid.SSIDLength);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Walks every WLAN interface that WlanClient reports on this PC. Any exception here,
        /// including one from creating the client, is caught at the outer catch and only logged,
        /// and AccessPoints keeps whatever it held at that point.
        /// </summary>
        private void FetchWirelessNetworksFromClientPC()
        {
            Log.Info(">>>>> FetchWirelessNetworksFromClientPC()");

            try
            {
                // Keyed by decoded SSID and shared across all interfaces, so a network seen on
                // several interfaces or through several BSSIDs keeps only the entry written last.
                Dictionary<string, Wlan.WlanAvailableNetwork> wirelessNetworks = new Dictionary<string, Wlan.WlanAvailableNetwork>();

                WlanClient wlanClient = new WlanClient();
                foreach (WlanClient.WlanInterface iFace in wlanClient.Interfaces)
                {
                    Wlan.WlanAvailableNetwork[] availableNetworks = iFace.GetAvailableNetworkList(0);

                    // Default-initialised so that, when reading CurrentConnection throws, the SSID
                    // buffer stays null and the test at 123 skips the current-access-point match
                    // for this interface.
                    Wlan.WlanConnectionAttributes wlanAttributes = new Wlan.WlanConnectionAttributes();

                    try
                    {
                        wlanAttributes = iFace.CurrentConnection;
                        Log.Info(string.Format("Currently connected to SSID {0} BSSID {1}",GetStringForSSID(wlanAttributes.wlanAssociationAttributes.dot11Ssid),GetStringForBSSID(wlanAttributes.wlanAssociationAttributes.dot11Bssid)));
                    }
                    catch (Win32Exception ex)
                    {
                        //Line to trigger when the interface is not connected to any network...
                        Log.Error("This interface is not connected any network...");
                        Log.Error(ex.Message);
                    }


                    foreach (Wlan.WlanAvailableNetwork network in availableNetworks)
                    {
                        // The indexer overwrites an existing key instead of throwing, which is how
                        // duplicate SSIDs collapse to one entry.
                        wirelessNetworks[GetStringForSSID(network.dot11Ssid)] = network;
                        Log.Info(String.Format("Wireless network found. [SSID: {0}] [Security: {1}] [Encryption: {2}]", GetStringForSSID(network.dot11Ssid), network.dot11DefaultAuthAlgorithm.ToString(), network.dot11DefaultCipherAlgorithm.ToString()));
                    }


                    // the networks of all interfaces so far, each once
                    this.AccessPoints.Clear();
                    foreach (KeyValuePair<string, Wlan.WlanAvailableNetwork> wifiNetwork in wirelessNetworks)
                    {
                        // The null test guards the decode, because Encoding.ASCII.GetString throws
                        // on a null buffer, and the buffer is null when no connection attributes
                        // were read.
                        if (wlanAttributes.wlanAssociationAttributes.dot11Ssid.SSID != null && wifiNetwork.Key == GetStringForSSID(wlanAttributes.wlanAssociationAttributes.dot11Ssid))
                        {
                            // If several interfaces are connected, the last interface processed
                            // whose SSID is in the dictionary decides the value. A later
                            // disconnected interface does not reset it.
                            this.CurrentAccessPoint = new AccessPoint(GetStringForBSSID(wlanAttributes.wlanAssociationAttributes.dot11Bssid), wifiNetwork.Value);
                        }

                        this.AccessPoints.Add(new AccessPoint(GetStringForBSSID(wlanAttributes.wlanAssociationAttributes.dot11Bssid), wifiNetwork.Value));
                    }

                    Log.Info(String.Format("Wireless networks found: {0}", this.AccessPoints.Count));
                }
            }
            catch(Exception ex)
            {
                Log.Error("This environment does not suport Wireless Connection");
                Log.Error(ex.Message);
            }

            Log.Info(String.Format("AccessPoints found: {0}", this.AccessPoints.Count));

            Log.Info("<<<<< FetchWirelessNetworksFromClientPC()");
        }

        /// <summary>
        /// Replaces AccessPoints with the scan results of the device at deviceIP, authorised by
        /// userToken, then notifies subscribers. It runs synchronously and can block the calling
        /// thread for several minutes while polling.
        /// </summary>
        public void FetchWirelessNetworksFromDevice(USERTOKEN_ENTRY userToken, String deviceIP)
        {
            Log.Info(">>>>> FetchWirelessNetworksFromDevice()");

            // Cleared before the token check, so a null token leaves an empty list and returns
            // without raising the event.
            AccessPoints.Clear();

            if (userToken == null)
            {
                Log.Info("User token is null!");
                return;
            }

            try
            {
                DeviceSettingService deviceSettingService = new DeviceSettingService(IPAddressValidator.WrapIP(deviceIP));
                deviceSettingService.UserToken = userToken;

                // Call the create_wifi_access_point_enumeration() operation.
                create_wifi_access_point_enumerationRequest create_wifi_access_point_enumerationRequest1 = new create_wifi_access_point_enumerationRequest();
                create_wifi_access_point_enumerationRequest1.number = 0;
                create_wifi_access_point_enumerationResponse create_wifi_access_point_enumerationResponse1 = deviceSettingService.create_wifi_access_point_enumeration(create_wifi_access_point_enumerationRequest1);

                Log.Info("create_wifi_access_point_enumeration() Result: " + create_wifi_access_point_enumerationResponse1.result);
                Log.Info("create_wifi_access_point_enumeration() Enumeration: " + create_wifi_access_point_enumerationResponse1.enumeration);

                // If we generated some valid enumeration values (result 0),
                // continue to get the Wi-Fi access points info.
                if (create_wifi_access_point_enumerationResponse1.result == RESULT_CODE_TYPE.RESULT_OK)
                {
                    // Call the get_wifi_access_point_information() operation.
                    {
                        get_wifi_access_point_informationRequest get_wifi_access_point_informationRequest1 = new get_wifi_access_point_informationRequest();
                        // The handle returned by create is reused for every poll and again for the
                        // destroy call at 208.
                        get_wifi_access_point_informationRequest1.enumeration = create_wifi_access_point_enumerationResponse1.enumeration;

                        get_wifi_access_point_informationResponse wifiResponse = null;

                        // Attempt to retrieve access point info using a loop.
                        int attemptWaitTimeInMs = 250;
                        int numberOfAttemptsCurrent = 0;
                        int numberOfAttemptsMax = 720;      //  3 mins wait time

                        // Only RESULT_BUSY repeats the call. RESULT_OK parses the entries once and
                        // ends the loop, and any other result ends it with nothing parsed. After
                        // 720 busy replies it gives up with the list still empty. The 250 ms sleep
                        // also follows the final attempt, so a successful reply still costs one
                        // extra wait; the worst case is 720 calls plus 720 × 250 = 180,000 ms of
                        // sleeping.
                        do
                        {
                            // Get Wi-Fi access point info.
                            Log.Info("get_wifi_access_point_information() attempt: " + numberOfAttemptsCurrent + " out of " + numberOfAttemptsMax);
                            wifiResponse = deviceSettingService.get_wifi_access_point_information(get_wifi_access_point_informationRequest1);

                            // Exit loop when we have received network data.
                            if (wifiResponse.result == RESULT_CODE_TYPE.RESULT_OK)
                            {
                                // Appends to AccessPoints, which was emptied at 149, so each
                                // device entry appears once per fetch.
                                ParseWiFiInformation(wifiResponse.wifi_access_point_information);
                            }

                            // Wait a little for network to be known.
                            Thread.Sleep(attemptWaitTimeInMs);

                            numberOfAttemptsCurrent++;
                        }
                        while (wifiResponse.result == RESULT_CODE_TYPE.RESULT_BUSY && numberOfAttemptsCurrent < numberOfAttemptsMax);
                    }

                    // Call the destroy_wifi_access_point_enumeration() operation.
                    destroy_wifi_access_point_enumerationRequest destroy_wifi_access_point_enumerationRequest1 = new destroy_wifi_access_point_enumerationRequest();
                    destroy_wifi_access_point_enumerationRequest1.enumeration = create_wifi_access_point_enumerationResponse1.enumeration;
                    // Sent whenever create succeeded, whatever the polling outcome, to release the
                    // enumeration on the device. Its result is only logged.
                    destroy_wifi_access_point_enumerationResponse destroy_wifi_access_point_enumerationResponse1 = deviceSettingService.destroy_wifi_access_point_enumeration(destroy_wifi_access_point_enumerationRequest1);

                    Log.Info("destroy_wifi_access_point_enumeration() Result: " + destroy_wifi_access_point_enumerationResponse1.result);
                }
            }
            catch (Exception ex)
            {
                // An exception from any device call lands here. The list keeps the entries parsed
                // so far, and the event below still fires.
                Log.Error("FetchWirelessNetworksFromDevice() Exception: ", ex);
            }

            Log.Info(String.Format("AccessPoints found: {0}", this.AccessPoints.Count));


            // The null check is needed because invoking an event with no subscribers throws
            // NullReferenceException.
            if (this.WirelessNetworkListDiscoverComplete != null)
            {
                this.WirelessNetworkListDiscoverComplete(this, new FoundWirelessNetworkListArgs(AccessPoints));
            }

            Log.Info("<<<<< FetchWirelessNetworksFromDevice()");
        }
        #endregion

        #region Events
        /// <summary>
        /// Turns each device entry into an AccessPoint carrying its BSSID, SSID, RSSI and security
        /// mapping, and appends it. It never clears the list, so the caller must do that first.
        /// Unlike the PC path, entries from the device that share an SSID are kept as separate
        /// access points.
        /// </summary>
        private void ParseWiFiInformation(WIFI_ACCESS_POINT_INFORMATION_ENTRY[] wifiEntries)
        {
            Log.Info(">>>>> ParseWiFiInformation()");

            foreach (WIFI_ACCESS_POINT_INFORMATION_ENTRY wifiEntry in wifiEntries)
            {
                string networkAuth, encryption;
                Wlan.WlanAvailableNetwork network;

                // The out values supply both the native algorithm pair and the display texts
                // needed by the AccessPoint constructor below.
                this.MapAccessPointSettings(wifiEntry, out network, out networkAuth, out encryption);

                AccessPoint accessPoint = new AccessPoint(wifiEntry.bssid, wifiEntry.ssid, network, networkAuth, encryption, wifiEntry.rssi);
                AccessPoints.Add(accessPoint);
                Log.Info("[SSID: " + accessPoint.SSID + "], [Security: " + accessPoint.Security + "], " + "[Encryption: " + accessPoint.Encryption + "], [BSSID: " + accessPoint.BSSID + "]");
            }

            Log.Info("<<<<< ParseWiFiInformation()");
        }

        /// <summary>
        /// Maps the device's security enum to a native WlanAvailableNetwork holding the auth and
        /// cipher algorithms, plus two display strings from Resources. Every branch assigns all
        /// three out values, as C# requires before returning.
        /// </summary>
        private void MapAccessPointSettings(WIFI_ACCESS_POINT_INFORMATION_ENTRY wifiEntry, out Wlan.WlanAvailableNetwork network, out string networkAuth, out string encryption)
        {
            network = new Wlan.WlanAvailableNetwork();

            // For example, WPA_PSK_TKIP yields WPAPSK with TKIP and the NetworkAuth_WPA2_WPA_PSK
            // and Encryption_Auto texts. RSN_PSK_CCMP yields RSNA_PSK with CCMP and the
            // NetworkAuth_WPA2_PSK and Encryption_AES texts.
            switch (wifiEntry.security)
            {
                // Produces exactly the same values as the default branch.
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WEP_NOT_AVAILABLE:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.Open80211;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.None;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable;
                    break;
                // WEP keeps Open80211 authentication; it differs from the open case only in cipher
                // and encryption text.
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WEP_0123_INPUT_OUTPUT:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.Open80211;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.WEP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_PSK_TKIP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.WPAPSK;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.TKIP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_PSK_CCMP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.WPAPSK;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.CCMP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_RSN_PSK_CCMP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.RSNA_PSK;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.CCMP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_EAP_TKIP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.WPA;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.TKIP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_EAP;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_EAP_CCMP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.WPA;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.CCMP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_EAP;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    break;
                case WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_RSN_EAP_CCMP:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.RSNA;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.CCMP;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_EAP;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    break;
                // Any security value not listed above is shown as an open network with encryption
                // disabled.
                default:
                    network.dot11DefaultAuthAlgorithm = Wlan.Dot11AuthAlgorithm.Open80211;
                    network.dot11DefaultCipherAlgorithm = Wlan.Dot11CipherAlgorithm.None;

                    networkAuth = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                    encryption = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable;
                    break;
            }
        }
        #endregion
    }
}
