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
        public static string ERR_TURNONWIFI => ResourceManager.GetString("ERR_TURNONWIFI", Culture);
        public static string ERR_TWAINDRIVERNOTFOUND => ResourceManager.GetString("ERR_TWAINDRIVERNOTFOUND", Culture);
        public static string ERR_USER_NOT_ADMIN => ResourceManager.GetString("ERR_USER_NOT_ADMIN", Culture);
        public static string ERR_USRPWEMPTY => ResourceManager.GetString("ERR_USRPWEMPTY", Culture);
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
        #endregion
    }
}
