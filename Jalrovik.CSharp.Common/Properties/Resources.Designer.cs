//------------------------------------------------------------------------------
// The strongly typed class of Resources.resx: the Wi-Fi Setup Tool's string table (English).
//------------------------------------------------------------------------------

namespace HelperClasses.Properties
{
    using System.Globalization;
    using System.Resources;

    public class Resources
    {
        private static ResourceManager resourceMan;

        #region Resource manager
        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("HelperClasses.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture { get; set; }
        #endregion

        #region Strings
        public static string AppTitle => ResourceManager.GetString("AppTitle", Culture);
        public static string ConfirmAccessPointsSettingsScreen_Encryption_AES => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_Encryption_AES", Culture);
        public static string ConfirmAccessPointsSettingsScreen_Encryption_Auto => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_Encryption_Auto", Culture);
        public static string ConfirmAccessPointsSettingsScreen_Encryption_Disable => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_Encryption_Disable", Culture);
        public static string ConfirmAccessPointsSettingsScreen_Encryption_WEP => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_Encryption_WEP", Culture);
        public static string ConfirmAccessPointsSettingsScreen_NetworkAuth_Open => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_NetworkAuth_Open", Culture);
        public static string ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_EAP => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_EAP", Culture);
        public static string ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK", Culture);
        public static string ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_EAP => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_EAP", Culture);
        public static string ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK => ResourceManager.GetString("ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK", Culture);
        public static string ERR_ADDRESSES_VERSION_DIFFER => ResourceManager.GetString("ERR_ADDRESSES_VERSION_DIFFER", Culture);
        public static string ERR_APCONNECTION => ResourceManager.GetString("ERR_APCONNECTION", Culture);
        public static string ERR_CANNOTTURNONWIFI => ResourceManager.GetString("ERR_CANNOTTURNONWIFI", Culture);
        public static string ERR_CHANGEPORT => ResourceManager.GetString("ERR_CHANGEPORT", Culture);
        public static string ERR_HOSTNAMEVALUE => ResourceManager.GetString("ERR_HOSTNAMEVALUE", Culture);
        public static string ERR_IPDUPLICATE => ResourceManager.GetString("ERR_IPDUPLICATE", Culture);
        public static string ERR_IPRANGE => ResourceManager.GetString("ERR_IPRANGE", Culture);
        public static string ERR_IPRANGEDUPLICATE => ResourceManager.GetString("ERR_IPRANGEDUPLICATE", Culture);
        public static string ERR_IPVALUE => ResourceManager.GetString("ERR_IPVALUE", Culture);
        public static string ERR_LOGIN => ResourceManager.GetString("ERR_LOGIN", Culture);
        public static string ERR_MAILSLOTNORESPONSE => ResourceManager.GetString("ERR_MAILSLOTNORESPONSE", Culture);
        public static string ERR_MAX_NETWORKS_REACHED => ResourceManager.GetString("ERR_MAX_NETWORKS_REACHED", Culture);
        public static string ERR_NOACCESSPOINT => ResourceManager.GetString("ERR_NOACCESSPOINT", Culture);
        public static string ERR_NOIPFOUND => ResourceManager.GetString("ERR_NOIPFOUND", Culture);
        public static string ERR_PRESHAREDKEY => ResourceManager.GetString("ERR_PRESHAREDKEY", Culture);
        public static string ERR_SETACCESSPOINT => ResourceManager.GetString("ERR_SETACCESSPOINT", Culture);
        public static string ERR_SSIDEMPTY => ResourceManager.GetString("ERR_SSIDEMPTY", Culture);
        public static string ERR_TURNONWIFI => ResourceManager.GetString("ERR_TURNONWIFI", Culture);
        public static string ERR_TWAINDRIVERNOTFOUND => ResourceManager.GetString("ERR_TWAINDRIVERNOTFOUND", Culture);
        public static string ERR_USER_NOT_ADMIN => ResourceManager.GetString("ERR_USER_NOT_ADMIN", Culture);
        public static string ERR_USRPWEMPTY => ResourceManager.GetString("ERR_USRPWEMPTY", Culture);
        public static string ERR_WEPKEY => ResourceManager.GetString("ERR_WEPKEY", Culture);
        public static string ExitDialog_Message => ResourceManager.GetString("ExitDialog_Message", Culture);
        public static string GeneratePIN_ConfirmationMsg => ResourceManager.GetString("GeneratePIN_ConfirmationMsg", Culture);
        public static string GeneratePIN_ConfirmationTitle => ResourceManager.GetString("GeneratePIN_ConfirmationTitle", Culture);
        public static string INFO_BIG_RANGE_WARNING => ResourceManager.GetString("INFO_BIG_RANGE_WARNING", Culture);
        public static string INFO_NODEVICEDISCOVERED => ResourceManager.GetString("INFO_NODEVICEDISCOVERED", Culture);
        public static string LoadingMessage => ResourceManager.GetString("LoadingMessage", Culture);
        public static string LoadingMessage_PleaseWait => ResourceManager.GetString("LoadingMessage_PleaseWait", Culture);
        public static string LoadingMessage_Searching => ResourceManager.GetString("LoadingMessage_Searching", Culture);
        public static string WelcomeScreen_Option1 => ResourceManager.GetString("WelcomeScreen_Option1", Culture);
        public static string WelcomeScreen_Option2 => ResourceManager.GetString("WelcomeScreen_Option2", Culture);
        public static string WelcomeScreen_Option3 => ResourceManager.GetString("WelcomeScreen_Option3", Culture);
        public static string Btn_Add => ResourceManager.GetString("Btn_Add", Culture);
        public static string Btn_Back => ResourceManager.GetString("Btn_Back", Culture);
        public static string Btn_Cancel => ResourceManager.GetString("Btn_Cancel", Culture);
        public static string Btn_Finish => ResourceManager.GetString("Btn_Finish", Culture);
        public static string Btn_Next => ResourceManager.GetString("Btn_Next", Culture);
        public static string Btn_Refresh => ResourceManager.GetString("Btn_Refresh", Culture);
        public static string Btn_Remove => ResourceManager.GetString("Btn_Remove", Culture);
        public static string Btn_Stop => ResourceManager.GetString("Btn_Stop", Culture);
        public static string Group_DeviceLogin => ResourceManager.GetString("Group_DeviceLogin", Culture);
        public static string Group_Snmp => ResourceManager.GetString("Group_Snmp", Culture);
        public static string Label_AuthMode => ResourceManager.GetString("Label_AuthMode", Culture);
        public static string Label_Authentication => ResourceManager.GetString("Label_Authentication", Culture);
        public static string Label_CommandCenterPassword => ResourceManager.GetString("Label_CommandCenterPassword", Culture);
        public static string Label_Community => ResourceManager.GetString("Label_Community", Culture);
        public static string Label_DomainName => ResourceManager.GetString("Label_DomainName", Culture);
        public static string Label_Encryption => ResourceManager.GetString("Label_Encryption", Culture);
        public static string Label_EndingIP => ResourceManager.GetString("Label_EndingIP", Culture);
        public static string Label_Filter => ResourceManager.GetString("Label_Filter", Culture);
        public static string Label_Hostname => ResourceManager.GetString("Label_Hostname", Culture);
        public static string Label_IP => ResourceManager.GetString("Label_IP", Culture);
        public static string Label_Model => ResourceManager.GetString("Label_Model", Culture);
        public static string Label_Password => ResourceManager.GetString("Label_Password", Culture);
        public static string Label_PreSharedKey => ResourceManager.GetString("Label_PreSharedKey", Culture);
        public static string Label_Retries => ResourceManager.GetString("Label_Retries", Culture);
        public static string Label_SSID => ResourceManager.GetString("Label_SSID", Culture);
        public static string Label_Signal => ResourceManager.GetString("Label_Signal", Culture);
        public static string Label_SnmpVersion => ResourceManager.GetString("Label_SnmpVersion", Culture);
        public static string Label_StartingIP => ResourceManager.GetString("Label_StartingIP", Culture);
        public static string Label_TcpPort => ResourceManager.GetString("Label_TcpPort", Culture);
        public static string Label_Timeout => ResourceManager.GetString("Label_Timeout", Culture);
        public static string Label_Username => ResourceManager.GetString("Label_Username", Culture);
        public static string Label_WEPKey => ResourceManager.GetString("Label_WEPKey", Culture);
        public static string Label_WEPKeyIndex => ResourceManager.GetString("Label_WEPKeyIndex", Culture);
        public static string Option_AddressRange => ResourceManager.GetString("Option_AddressRange", Culture);
        public static string Option_AdvancedSetup => ResourceManager.GetString("Option_AdvancedSetup", Culture);
        public static string Option_DeviceLogin => ResourceManager.GetString("Option_DeviceLogin", Culture);
        public static string Option_EasySetup => ResourceManager.GetString("Option_EasySetup", Culture);
        public static string Option_LAN => ResourceManager.GetString("Option_LAN", Culture);
        public static string Option_LocalLogin => ResourceManager.GetString("Option_LocalLogin", Culture);
        public static string Option_LocalNetwork => ResourceManager.GetString("Option_LocalNetwork", Culture);
        public static string Option_ManualSetup => ResourceManager.GetString("Option_ManualSetup", Culture);
        public static string Option_PrintWithWifi => ResourceManager.GetString("Option_PrintWithWifi", Culture);
        public static string Option_ScanWithWifi => ResourceManager.GetString("Option_ScanWithWifi", Culture);
        public static string Option_SpecifiedAddress => ResourceManager.GetString("Option_SpecifiedAddress", Culture);
        public static string Option_UseSSL => ResourceManager.GetString("Option_UseSSL", Culture);
        public static string Option_WifiDirect => ResourceManager.GetString("Option_WifiDirect", Culture);
        public static string Text_AutoConfig => ResourceManager.GetString("Text_AutoConfig", Culture);
        public static string Text_ConfigSelection => ResourceManager.GetString("Text_ConfigSelection", Culture);
        public static string Text_ConnectToLAN => ResourceManager.GetString("Text_ConnectToLAN", Culture);
        public static string Text_GeneratePIN => ResourceManager.GetString("Text_GeneratePIN", Culture);
        public static string Text_ManualSetup => ResourceManager.GetString("Text_ManualSetup", Culture);
        public static string Text_ManualSetupUSB => ResourceManager.GetString("Text_ManualSetupUSB", Culture);
        public static string Text_SetupComplete => ResourceManager.GetString("Text_SetupComplete", Culture);
        public static string Text_WifiDirect => ResourceManager.GetString("Text_WifiDirect", Culture);
        #endregion
    }
}
