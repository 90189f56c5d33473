// Stand-in for the types of the device's settings web service client (generated from the device's WSDL,
// which is not here): the members the Wi-Fi Setup Tool calls.
namespace Jalrovik.CSharp.Common.Services.DeviceSettings
{
    public enum RESULT_CODE_TYPE
    {
        RESULT_OK,
        RESULT_BUSY,
        RESULT_ERROR,
        RESULT_ACCESS_DENIED,
        RESULT_INVALID_PARAMETER
    }

    public enum WIRELESS_LAN_SECURITY_TYPE
    {
        WIRELESS_LAN_SECURITY_WEP_NOT_AVAILABLE,
        WIRELESS_LAN_SECURITY_WEP_0123_INPUT_OUTPUT,
        WIRELESS_LAN_SECURITY_WPA_PSK_TKIP,
        WIRELESS_LAN_SECURITY_WPA_PSK_CCMP,
        WIRELESS_LAN_SECURITY_RSN_PSK_CCMP,
        WIRELESS_LAN_SECURITY_WPA_EAP_TKIP,
        WIRELESS_LAN_SECURITY_WPA_EAP_CCMP,
        WIRELESS_LAN_SECURITY_RSN_EAP_CCMP
    }

    public enum AUTHENTICATION_MODE_TYPE
    {
        AUTHENTICATION_DEVICE_SETTING,
        AUTHENTICATION_LOCAL
    }

    public enum USER_PRIVILEGE_TYPE
    {
        USER_PRIVILEGE_USER,
        USER_PRIVILEGE_ADMINISTRATOR
    }

    public class USERTOKEN_ENTRY
    {
        public string token { get; set; }
    }

    public class WIFI_ACCESS_POINT_INFORMATION_ENTRY
    {
        public string bssid { get; set; }
        public string ssid { get; set; }
        public WIRELESS_LAN_SECURITY_TYPE security { get; set; }
        public int rssi { get; set; }
    }

    public class loginRequest
    {
        public string user_name { get; set; }
        public string password { get; set; }
        public AUTHENTICATION_MODE_TYPE authentication_mode { get; set; }
    }

    public class loginResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
        public USERTOKEN_ENTRY user_token { get; set; }
        public USER_PRIVILEGE_TYPE privilege { get; set; }
    }

    public class logoutRequest
    {
    }

    public class logoutResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
    }

    public class create_wifi_access_point_enumerationRequest
    {
        public int number { get; set; }
    }

    public class create_wifi_access_point_enumerationResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
        public string enumeration { get; set; }
    }

    public class get_wifi_access_point_informationRequest
    {
        public string enumeration { get; set; }
    }

    public class get_wifi_access_point_informationResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
        public WIFI_ACCESS_POINT_INFORMATION_ENTRY[] wifi_access_point_information { get; set; }
    }

    public class destroy_wifi_access_point_enumerationRequest
    {
        public string enumeration { get; set; }
    }

    public class destroy_wifi_access_point_enumerationResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
    }

    public class set_wifi_settingRequest
    {
        public string ssid { get; set; }
        public string bssid { get; set; }
        public WIRELESS_LAN_SECURITY_TYPE security { get; set; }
        public int wep_key_index { get; set; }
        public string wep_key { get; set; }
        public string pre_shared_key { get; set; }
    }

    public class set_wifi_settingResponse
    {
        public RESULT_CODE_TYPE result { get; set; }
    }
}
