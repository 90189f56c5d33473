// Stand-in for the device's settings web service client DeviceSettingService (generated from the device's WSDL,
// which is not here; the device is not here either). It is a simulated device, in-process: its address, accounts
// (with their privilege) and visible Wi-Fi networks come from SimulatedDevice.txt beside this assembly; it checks
// logins, enumerates those networks and keeps in memory what is set. Another address does not answer (WebException).
// get_wifi_access_point_information answers RESULT_BUSY (still scanning) on the first call of an enumeration and
// RESULT_OK with the whole list after that.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace Jalrovik.CSharp.Common.Services.DeviceSettings
{
    public class DeviceSettingService
    {
        #region Simulated device
        private class Account
        {
            public string Password;
            public bool IsAdmin;
        }

        private static readonly object deviceLock = new object();
        private static string deviceAddress;
        private static Dictionary<string, Account> accounts;
        private static List<WIFI_ACCESS_POINT_INFORMATION_ENTRY> networks;
        private static readonly Dictionary<string, string> sessions = new Dictionary<string, string>();
        private static readonly HashSet<string> enumerations = new HashSet<string>();
        private static readonly HashSet<string> scanned = new HashSet<string>();
        private static set_wifi_settingRequest wifiSetting;

        private static void LoadDevice()
        {
            if (accounts != null)
            {
                return;
            }

            accounts = new Dictionary<string, Account>();
            networks = new List<WIFI_ACCESS_POINT_INFORMATION_ENTRY>();
            string file = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DeviceSettingService).Assembly.CodeBase).LocalPath), "SimulatedDevice.txt");

            foreach (string line in File.ReadAllLines(file))
            {
                string[] f = line.Split(';');

                if (f[0] == "address")
                {
                    deviceAddress = f[1];
                }
                else if (f[0] == "account")
                {
                    accounts[f[1]] = new Account { Password = f[2], IsAdmin = f[3] == "admin" };
                }
                else if (f[0] == "network")
                {
                    networks.Add(new WIFI_ACCESS_POINT_INFORMATION_ENTRY
                    {
                        bssid = f[1],
                        ssid = f[2],
                        security = (WIRELESS_LAN_SECURITY_TYPE)Enum.Parse(typeof(WIRELESS_LAN_SECURITY_TYPE), f[3]),
                        rssi = Int32.Parse(f[4])
                    });
                }
            }
        }
        #endregion

        private readonly string url;

        public DeviceSettingService(string url)
        {
            this.url = url;
        }

        public USERTOKEN_ENTRY UserToken { get; set; }

        private void Connect()
        {
            LoadDevice();

            if (url == null || url.Trim('[', ']') != deviceAddress)
            {
                throw new WebException("Unable to connect to the remote server " + url, WebExceptionStatus.ConnectFailure);
            }
        }

        private bool IsLoggedIn()
        {
            return UserToken != null && UserToken.token != null && sessions.ContainsKey(UserToken.token);
        }

        public loginResponse login(loginRequest request)
        {
            lock (deviceLock)
            {
                Connect();
                Account account;

                if (request.user_name == null || !accounts.TryGetValue(request.user_name, out account) || account.Password != request.password)
                {
                    return new loginResponse { result = RESULT_CODE_TYPE.RESULT_ACCESS_DENIED };
                }

                string token = Guid.NewGuid().ToString("N");
                sessions[token] = request.user_name;

                return new loginResponse
                {
                    result = RESULT_CODE_TYPE.RESULT_OK,
                    user_token = new USERTOKEN_ENTRY { token = token },
                    privilege = account.IsAdmin ? USER_PRIVILEGE_TYPE.USER_PRIVILEGE_ADMINISTRATOR : USER_PRIVILEGE_TYPE.USER_PRIVILEGE_USER
                };
            }
        }

        public logoutResponse logout(logoutRequest request)
        {
            lock (deviceLock)
            {
                Connect();

                if (!IsLoggedIn())
                {
                    return new logoutResponse { result = RESULT_CODE_TYPE.RESULT_ACCESS_DENIED };
                }

                sessions.Remove(UserToken.token);
                return new logoutResponse { result = RESULT_CODE_TYPE.RESULT_OK };
            }
        }

        public create_wifi_access_point_enumerationResponse create_wifi_access_point_enumeration(create_wifi_access_point_enumerationRequest request)
        {
            lock (deviceLock)
            {
                Connect();

                if (!IsLoggedIn())
                {
                    return new create_wifi_access_point_enumerationResponse { result = RESULT_CODE_TYPE.RESULT_ACCESS_DENIED };
                }

                string enumeration = Guid.NewGuid().ToString("N");
                enumerations.Add(enumeration);
                return new create_wifi_access_point_enumerationResponse { result = RESULT_CODE_TYPE.RESULT_OK, enumeration = enumeration };
            }
        }

        public get_wifi_access_point_informationResponse get_wifi_access_point_information(get_wifi_access_point_informationRequest request)
        {
            lock (deviceLock)
            {
                Connect();

                if (!IsLoggedIn() || request.enumeration == null || !enumerations.Contains(request.enumeration))
                {
                    return new get_wifi_access_point_informationResponse { result = RESULT_CODE_TYPE.RESULT_INVALID_PARAMETER };
                }

                if (scanned.Add(request.enumeration))
                {
                    return new get_wifi_access_point_informationResponse { result = RESULT_CODE_TYPE.RESULT_BUSY };
                }

                return new get_wifi_access_point_informationResponse { result = RESULT_CODE_TYPE.RESULT_OK, wifi_access_point_information = networks.ToArray() };
            }
        }

        public destroy_wifi_access_point_enumerationResponse destroy_wifi_access_point_enumeration(destroy_wifi_access_point_enumerationRequest request)
        {
            lock (deviceLock)
            {
                Connect();
                bool removed = request.enumeration != null && enumerations.Remove(request.enumeration);
                return new destroy_wifi_access_point_enumerationResponse { result = removed ? RESULT_CODE_TYPE.RESULT_OK : RESULT_CODE_TYPE.RESULT_INVALID_PARAMETER };
            }
        }

        public set_wifi_settingResponse set_wifi_setting(set_wifi_settingRequest request)
        {
            lock (deviceLock)
            {
                Connect();

                if (!IsLoggedIn() || !accounts[sessions[UserToken.token]].IsAdmin)
                {
                    return new set_wifi_settingResponse { result = RESULT_CODE_TYPE.RESULT_ACCESS_DENIED };
                }

                if (String.IsNullOrEmpty(request.ssid))
                {
                    return new set_wifi_settingResponse { result = RESULT_CODE_TYPE.RESULT_INVALID_PARAMETER };
                }

                wifiSetting = request;
                return new set_wifi_settingResponse { result = RESULT_CODE_TYPE.RESULT_OK };
            }
        }
    }
}
