/*
 * Drives a network device during setup. LoginViaUserInput gets a user token from the device's
 * settings web service, SetAccessPoint sends the chosen access point with that token, and
 * TurnOnWiFi reads and sets the Wi-Fi state over SNMP using the discovery parameters but needs a
 * non-null token. Each web service call builds a new DeviceSettingService for the address, with
 * IPv6 bracketed by WrapIP. The login and access point calls catch exceptions, log them and report
 * failure as null or false, while Logout only logs.
 */
using System;
using System.Collections;
using System.Threading;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services.DeviceSettings;

namespace Jalrovik.CSharp.Common.Services
{
    /// <summary>
    /// A network device: login and logout and the access point settings through the device's settings
    /// web service, Wi-Fi on over SNMP.
    /// </summary>
    public class DeviceController
    {
        #region Types
        /// <summary>
        /// LOCALADMIN selects local authentication on the device; any other value selects the
        /// device-setting account.
        /// </summary>
        public enum AuthMode
        {
            LOCALADMIN,
            DEVICEADMIN
        }

        /// <summary>
        /// SUCCESS comes only with a returned token; GENERIC_ERROR covers failed results, a missing
        /// token and exceptions.
        /// </summary>
        public enum LoginResult
        {
            SUCCESS,
            INSUFFICIENT_PRIVILEGES,
            GENERIC_ERROR,
            AccessDenied
        }
        #endregion

        #region Fields
        // Wi-Fi status value of OID.IsWiFiOn when on, as the USB path reads it
        private const string WIFI_ON = "3";
        /// <summary>
        /// Up to 10 polls with a 500 ms sleep after each miss, so TurnOnWiFi waits about 5 seconds
        /// at most on top of the SNMP round trips.
        /// </summary>
        private const int WIFI_ON_CHECKS = 10;
        private const int WIFI_ON_WAIT_MS = 500;

        private LoggerService Log = new LoggerService(typeof(DeviceController));
        #endregion

        #region Login
        /// <summary>
        /// Logs in to the device with an administrator account; the user token, or null with the reason in result.
        /// </summary>
        public USERTOKEN_ENTRY LoginViaUserInput(string ip, string user, string password, AuthMode authMode, out LoginResult result)
        {
            Log.Info(">>>>> LoginViaUserInput() " + ip + " " + authMode);
            // The default for every early return below except access denied and insufficient
            // privileges.
            result = LoginResult.GENERIC_ERROR;

            try
            {
                DeviceSettingService service = new DeviceSettingService(IPAddressValidator.WrapIP(ip));
                loginRequest request = new loginRequest();
                request.user_name = user;
                request.password = password;
                request.authentication_mode = authMode == AuthMode.LOCALADMIN ? AUTHENTICATION_MODE_TYPE.AUTHENTICATION_LOCAL : AUTHENTICATION_MODE_TYPE.AUTHENTICATION_DEVICE_SETTING;

                loginResponse response = service.login(request);
                Log.Info("login() Result: " + response.result);

                // Checked first so that access denied is reported apart from other failed results.
                if (response.result == RESULT_CODE_TYPE.RESULT_ACCESS_DENIED)
                {
                    result = LoginResult.AccessDenied;
                    return null;
                }

                if (response.result != RESULT_CODE_TYPE.RESULT_OK || response.user_token == null)
                {
                    return null;
                }

                // A valid login without administrator rights is logged out at once, so no session
                // stays open, and is then reported as INSUFFICIENT_PRIVILEGES.
                if (response.privilege != USER_PRIVILEGE_TYPE.USER_PRIVILEGE_ADMINISTRATOR)
                {
                    Logout(response.user_token, ip);
                    result = LoginResult.INSUFFICIENT_PRIVILEGES;
                    return null;
                }

                result = LoginResult.SUCCESS;
                return response.user_token;
            }
            catch (Exception ex)
            {
                // Any exception, including network errors from the service, ends as null with
                // GENERIC_ERROR.
                Log.Error("LoginViaUserInput() Exception: ", ex);
                return null;
            }
        }

        /// <summary>
        /// Errors are logged and swallowed, so callers cannot tell whether the device accepted the
        /// logout.
        /// </summary>
        public void Logout(USERTOKEN_ENTRY token, string ip)
        {
            try
            {
                DeviceSettingService service = new DeviceSettingService(IPAddressValidator.WrapIP(ip));
                service.UserToken = token;
                Log.Info("logout() Result: " + service.logout(new logoutRequest()).result);
            }
            catch (Exception ex)
            {
                Log.Error("Logout() Exception: ", ex);
            }
        }
        #endregion

        #region Wi-Fi
        /// <summary>
        /// Turns the device's Wi-Fi on over SNMP unless it is on; true when it is on.
        /// </summary>
        public bool TurnOnWiFi(USERTOKEN_ENTRY token, string ip, DiscoveryParameters parameters)
        {
            Log.Info(">>>>> TurnOnWiFi() " + ip);

            // Without a token nothing is sent over SNMP.
            if (token == null)
            {
                return false;
            }

            SnmpAdaptor adaptor = (SnmpAdaptor)AdaptorFactory.Instance.GetAdaptor("Snmp");
            SnmpTarget target = new SnmpTarget(GetTargetInfo(ip, parameters));

            // Checking first avoids a set when Wi-Fi is already on.
            if (IsWiFiOn(adaptor, target))
            {
                return true;
            }

            // Writes WIFI_ON as an integer ('i'); IsWiFiOn compares the read value against the
            // same string.
            SnmpData setData = adaptor.SendSet(target, OID.TurnOnWiFi, 'i', WIFI_ON);
            Log.Info("TurnOnWiFi() set status: " + setData.OpStatus + "/" + setData.ErrorStatus);

            // Any nonzero status ends the attempt without polling.
            if (setData.OpStatus != 0 || setData.ErrorStatus != 0)
            {
                return false;
            }

            // The device may need time to switch: if the third check sees Wi-Fi on, the method
            // returns after two 500 ms sleeps.
            for (int check = 0; check < WIFI_ON_CHECKS; check++)
            {
                if (IsWiFiOn(adaptor, target))
                {
                    return true;
                }

                Thread.Sleep(WIFI_ON_WAIT_MS);
            }

            return false;
        }

        /// <summary>
        /// Writes the access point the device is to join through the device's settings web service.
        /// </summary>
        public bool SetAccessPoint(USERTOKEN_ENTRY token, string ip, AccessPoint accessPoint)
        {
            Log.Info(">>>>> SetAccessPoint() " + ip + " SSID: " + accessPoint.SSID);

            try
            {
                DeviceSettingService service = new DeviceSettingService(IPAddressValidator.WrapIP(ip));
                service.UserToken = token;

                set_wifi_settingRequest request = new set_wifi_settingRequest();
                request.ssid = accessPoint.SSID;
                request.bssid = accessPoint.BSSID;
                // Derived from the access point's cipher and authentication by GetSecurityType.
                request.security = GetSecurityType(accessPoint);
                // The WEP and pre-shared key fields are all sent whatever the security type is.
                request.wep_key_index = accessPoint.WepEncryptionIndex;
                request.wep_key = accessPoint.WEPKey;
                request.pre_shared_key = accessPoint.PreSharedKey;

                RESULT_CODE_TYPE result = service.set_wifi_setting(request).result;
                Log.Info("set_wifi_setting() Result: " + result);

                // Only RESULT_OK counts as success; an exception also yields false.
                return result == RESULT_CODE_TYPE.RESULT_OK;
            }
            catch (Exception ex)
            {
                Log.Error("SetAccessPoint() Exception: ", ex);
                return false;
            }
        }

        private bool IsWiFiOn(SnmpAdaptor adaptor, SnmpTarget target)
        {
            SnmpData data = adaptor.SendGet(target, OID.IsWiFiOn);
            // Trimmed so padding around the number does not fail the comparison; the result is
            // true only when both statuses are zero and the value equals WIFI_ON.
            string value = data.ToValue(0).ToString().Trim();
            Log.Info("Wi-Fi status: " + value);

            return data.OpStatus == 0 && data.ErrorStatus == 0 && value == WIFI_ON;
        }

        private static Hashtable GetTargetInfo(string ip, DiscoveryParameters parameters)
        {
            Hashtable info = new Hashtable();
            info.Add("address", ip);
            info.Add("snmp-version", (int)parameters.SnmpVersion);
            info.Add("snmp-readcomm", parameters.ReadCommunity);
            // Integer division: a timeout of 2500 becomes 2, and any value under 1000 becomes 0.
            info.Add("snmp-timeout", parameters.SnmpTimeout / 1000);
            info.Add("snmp-retry", parameters.SnmpRetries);
            info.Add("snmp-v3-usr", parameters.UserName);
            info.Add("snmp-v3-pwd", parameters.Password);
            // Both flags give AUTH_PRIV and authentication alone gives AUTH_NOPRIV; encryption
            // without authentication falls to NOAUTH_NOPRIV.
            info.Add("snmp-v3-level", parameters.EncryptionEnabled && parameters.AuthenticationEnabled ? SnmpWrapper.SecLevel.AUTH_PRIV
                : (parameters.AuthenticationEnabled ? SnmpWrapper.SecLevel.AUTH_NOPRIV : SnmpWrapper.SecLevel.NOAUTH_NOPRIV));
            info.Add("snmp-v3-encryption", (int)parameters.EncryptionMode);
            info.Add("snmp-v3-hash", (int)parameters.AuthenticationMethod);

            return info;
        }

        /// <summary>
        /// The device's security type for an access point's authentication and cipher.
        /// </summary>
        private static WIRELESS_LAN_SECURITY_TYPE GetSecurityType(AccessPoint accessPoint)
        {
            // Order matters: cipher None and WEP win over the authentication value, and RSNA_PSK
            // wins over the cipher.
            if (accessPoint.Encryption == Wlan.Dot11CipherAlgorithm.None)
            {
                return WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WEP_NOT_AVAILABLE;
            }

            if (accessPoint.Encryption == Wlan.Dot11CipherAlgorithm.WEP)
            {
                return WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WEP_0123_INPUT_OUTPUT;
            }

            // RSNA_PSK maps to RSN CCMP even when the cipher is TKIP.
            if (accessPoint.Security == Wlan.Dot11AuthAlgorithm.RSNA_PSK)
            {
                return WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_RSN_PSK_CCMP;
            }

            // Everything left maps by cipher: TKIP gives WPA TKIP, and CCMP, UseGroup or any other
            // value gives WPA CCMP, e.g. WPAPSK with CCMP gives WPA_PSK_CCMP.
            return accessPoint.Encryption == Wlan.Dot11CipherAlgorithm.TKIP ? WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_PSK_TKIP : WIRELESS_LAN_SECURITY_TYPE.WIRELESS_LAN_SECURITY_WPA_PSK_CCMP;
        }
        #endregion
    }
}
