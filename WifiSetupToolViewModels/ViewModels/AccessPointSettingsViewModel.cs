/*
 * Holds the form a user fills in so the device can join a Wi-Fi access point, and sends that form
 * to the device. The constructor fills the form through LoadAccessPoint, from either the chosen
 * access point or, in easy setup, the PC's current one. Choosing a network authentication resets
 * the encryption list, and that in turn switches the WEP and pre-shared key fields on or off. Next
 * validates with CheckSettings and copies the form into an AccessPoint with ApplySettings. A
 * worker thread then writes it through the web service or the mailslot, depending on the
 * application mode, and moves to the setup complete page on success.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.ViewModelHelpers;
using WifiSetupTool.Services;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// The settings of the access point the device joins: SSID, network authentication, encryption, WEP key
    /// or pre-shared key. Next writes them to the device (network: the settings web service; USB: the mailslot).
    /// </summary>
    public class AccessPointSettingsViewModel : ObservableObject, IPageViewModel
    {
        #region Fields
        /// <summary>
        /// Sent as the BSSID in USB mode when the access point cannot be found in the main window's
        /// access point list.
        /// </summary>
        private const string NO_BSSID = "000000000000";

        private WifiSetupToolMainWindowViewModel mainVM { get; set; }
        private Device targetDevice;
        /// <summary>
        /// Null means the SSID is typed by hand; it decides IsSSIDEditable, whether ApplySettings
        /// builds a new AccessPoint, and how SetThroughMailslot looks up the list index.
        /// </summary>
        private AccessPoint accessPoint;
        private bool isEasy;
        private DeviceController deviceController;
        private LoggerService Log;

        private string ssid = string.Empty;
        private string networkAuthentication;
        private List<string> encryptionOptions;
        private string encryption;
        /// <summary>
        /// Starts at 1 because the shown options run 1 to 4; ApplySettings subtracts one before
        /// sending.
        /// </summary>
        private int wepKeyIndex = 1;
        private string wepKey = string.Empty;
        private string preSharedKey = string.Empty;

        private ICommand nextPageCommand;
        private ICommand prevPageCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// Network mode: the device is reached through its settings web service.
        /// </summary>
        public AccessPointSettingsViewModel(WifiSetupToolMainWindowViewModel mainVM, Device targetDevice, AccessPoint accessPoint, bool isEasy)
            : this(mainVM, accessPoint, isEasy)
        {
            // Set after the USB constructor has run, so in USB mode targetDevice stays null; only
            // SetThroughWebService reads it.
            this.targetDevice = targetDevice;
        }

        /// <summary>
        /// USB mode: the device is reached through the status monitor's mailslot.
        /// </summary>
        public AccessPointSettingsViewModel(WifiSetupToolMainWindowViewModel mainVM, AccessPoint accessPoint, bool isEasy)
        {
            Log = new LoggerService(typeof(AccessPointSettingsViewModel));
            this.mainVM = mainVM;
            this.isEasy = isEasy;
            this.deviceController = new DeviceController();

            // Only easy setup falls back to the PC's connected access point; otherwise a null
            // access point leaves the form empty for manual entry.
            if (accessPoint == null && isEasy)
            {
                // Easy setup: the access point this PC is connected to
                accessPoint = new DeviceWifiSettingsService(false).CurrentAccessPoint;
            }

            this.accessPoint = accessPoint;
            // Runs before the loading screen is hidden, so the page appears with its values
            // already set.
            LoadAccessPoint();

            if (mainVM.LoadingScreenShown)
            {
                mainVM.HideLoadingScreen();
            }
        }
        #endregion

        #region IPageViewModel
        public string Name
        {
            get { return "Access Point Settings Dialog"; }
        }

        public void Reinitialize() { }
        #endregion

        #region Commands
        public ICommand NextPageCommand
        {
            get
            {
                // Disabled while the loading screen shows, which keeps Next from starting a second
                // write while one is running.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => NextPage(), p => !mainVM.LoadingScreenShown));
            }
        }

        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => PrevPage(), p => !mainVM.LoadingScreenShown));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(o => ((Window)o).Close(), o => true);
            }
        }
        #endregion

        #region Properties
        public string SSID
        {
            get
            {
                return ssid;
            }
            set
            {
                // Null becomes empty so CheckSettings and ApplySettings can call Trim without a
                // null check.
                ssid = value == null ? string.Empty : value;
                OnPropertyChanged("SSID");
            }
        }

        /// <summary>
        /// The SSID is typed by hand when no access point was chosen.
        /// </summary>
        public bool IsSSIDEditable
        {
            get { return accessPoint == null; }
        }

        public List<string> NetworkAuthenticationOptions
        {
            get
            {
                return new List<string>
                {
                    Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open,
                    Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK,
                    Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK
                };
            }
        }

        public string NetworkAuthentication
        {
            get
            {
                return networkAuthentication;
            }
            set
            {
                networkAuthentication = value;
                OnPropertyChanged("NetworkAuthentication");
                // Changing the authentication always replaces the encryption list and selects its
                // first entry, so any other encryption must be set after this, as LoadAccessPoint
                // does.
                EncryptionOptions = GetEncryptionOptions(value);
                Encryption = encryptionOptions[0];
            }
        }

        public List<string> EncryptionOptions
        {
            get
            {
                return encryptionOptions;
            }
            private set
            {
                encryptionOptions = value;
                OnPropertyChanged("EncryptionOptions");
            }
        }

        public string Encryption
        {
            get
            {
                return encryption;
            }
            set
            {
                encryption = value;
                OnPropertyChanged("Encryption");
                // IsPreSharedKeyEnabled depends on the authentication, but it is raised here
                // because the NetworkAuthentication setter always goes through Encryption.
                OnPropertyChanged("IsWEPEnabled");
                OnPropertyChanged("IsPreSharedKeyEnabled");
            }
        }

        public bool IsWEPEnabled
        {
            get { return encryption == Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP; }
        }

        public bool IsPreSharedKeyEnabled
        {
            // True for both WPA choices, so every authentication other than Open needs a
            // pre-shared key.
            get { return networkAuthentication != Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open; }
        }

        public int[] WEPKeyIndexOptions
        {
            get { return new int[] { 1, 2, 3, 4 }; }
        }

        /// <summary>
        /// WEP key number as shown, 1 to 4; the device takes it as 0 to 3.
        /// </summary>
        public int WEPKeyIndex
        {
            get
            {
                return wepKeyIndex;
            }
            set
            {
                wepKeyIndex = value;
                OnPropertyChanged("WEPKeyIndex");
            }
        }

        public string WEPKey
        {
            get
            {
                return wepKey;
            }
            set
            {
                wepKey = value == null ? string.Empty : value;
                OnPropertyChanged("WEPKey");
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
                preSharedKey = value == null ? string.Empty : value;
                OnPropertyChanged("PreSharedKey");
            }
        }
        #endregion

        #region Methods
        public void NextPage()
        {
            // Runs on the UI thread; an invalid form shows the first error and nothing is sent.
            string error = CheckSettings();

            if (error != null)
            {
                MessageDialog.ShowError(error);
                return;
            }

            // Built before the worker starts, so the worker reads a finished AccessPoint rather
            // than the bound properties.
            AccessPoint settings = ApplySettings();

            mainVM.SetLoadingMessage(OID.PLEASE_WAIT);
            mainVM.ShowLoadingScreen();

            Thread setThread = new Thread(() =>
            {
                bool isNetwork = mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK;
                // Network mode writes through the device's web service; any other mode uses the
                // mailslot.
                string result = isNetwork ? SetThroughWebService(settings) : SetThroughMailslot(settings);

                mainVM.HideLoadingScreen();

                // An empty string means success; null means the mailslot path ended without an
                // error text, so nothing more is shown.
                if (result == string.Empty)
                {
                    mainVM.ChangeViewModel(new SetupCompleteInformationViewModel(mainVM));
                }
                else if (result != null)
                {
                    // The dialog is shown through the application dispatcher because this code
                    // runs on the worker thread.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageDialog.ShowError(result)));
                }
            });
            // The apartment state must be set before Start for SetApartmentState to take effect.
            setThread.SetApartmentState(ApartmentState.STA);
            setThread.Start();
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

        /// <summary>
        /// The error text of the first setting that is not valid, or null.
        /// </summary>
        private string CheckSettings()
        {
            InputValidators validators = new InputValidators();

            // Trim makes an SSID made only of spaces count as empty.
            if (string.IsNullOrEmpty(SSID.Trim()))
            {
                return Resources.ERR_SSIDEMPTY;
            }

            // The checks run in order, so only the first failing setting is reported.
            if (IsWEPEnabled && !validators.WEPValidator(WEPKey))
            {
                return Resources.ERR_WEPKEY;
            }

            if (IsPreSharedKeyEnabled && !validators.PresharedKeyValidator(PreSharedKey))
            {
                return Resources.ERR_PRESHAREDKEY;
            }

            return null;
        }

        /// <summary>
        /// Puts the page's settings into the chosen access point (or a new one when typed by hand).
        /// </summary>
        private AccessPoint ApplySettings()
        {
            // A chosen access point is changed in place and keeps its other fields, such as the
            // BSSID; a typed SSID gets a new AccessPoint.
            AccessPoint settings = accessPoint ?? new AccessPoint();
            int securityCode = GetSecurityCode();

            settings.SSID = SSID.Trim();
            settings.NetworkAuthenticationText = NetworkAuthentication;
            settings.EncryptionText = Encryption;
            // Position of the text in NetworkAuthenticationOptions: 0 Open, 1 WPA2/WPA-PSK, 2
            // WPA2-PSK.
            settings.NetworkAuthIndex = NetworkAuthenticationOptions.IndexOf(NetworkAuthentication);
            settings.EncryptionIndex = securityCode;
            // Example: code 4 gives RSNA_PSK with CCMP, code 3 gives WPAPSK with TKIP, code 2
            // gives WPAPSK with CCMP, code 1 gives Open80211 with WEP, and code 0 gives Open80211
            // with no cipher.
            settings.Security = securityCode == 4 ? Wlan.Dot11AuthAlgorithm.RSNA_PSK : (securityCode >= 2 ? Wlan.Dot11AuthAlgorithm.WPAPSK : Wlan.Dot11AuthAlgorithm.Open80211);
            settings.Encryption = securityCode == 0 ? Wlan.Dot11CipherAlgorithm.None : (securityCode == 1 ? Wlan.Dot11CipherAlgorithm.WEP : (securityCode == 3 ? Wlan.Dot11CipherAlgorithm.TKIP : Wlan.Dot11CipherAlgorithm.CCMP));
            // A shown key number of 3 is stored as 2; without WEP the index is 0 and the key is
            // empty.
            settings.WepEncryptionIndex = IsWEPEnabled ? WEPKeyIndex - 1 : 0;
            settings.WEPKey = IsWEPEnabled ? WEPKey : string.Empty;
            settings.PreSharedKey = IsPreSharedKeyEnabled ? PreSharedKey : string.Empty;

            return settings;
        }

        /// <summary>
        /// The device's security code, as the access point list gives it:
        /// 0 Open/Disable, 1 Open/WEP, 2 WPA2/WPA-PSK/AES, 3 WPA2/WPA-PSK/Auto, 4 WPA2-PSK/AES.
        /// </summary>
        private int GetSecurityCode()
        {
            if (NetworkAuthentication == Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK)
            {
                return 4;
            }

            if (NetworkAuthentication == Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK)
            {
                // Any encryption other than Auto, which here can only be AES, gives 2.
                return Encryption == Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto ? 3 : 2;
            }

            // Open, and any unrecognized authentication text, ends here: 1 with WEP, 0 with
            // Disable.
            return IsWEPEnabled ? 1 : 0;
        }

        /// <summary>
        /// Writes the access point to the network device; "" when done, else the error text.
        /// </summary>
        private string SetThroughWebService(AccessPoint settings)
        {
            // A true result from SetAccessPoint becomes the empty success string that NextPage
            // checks for.
            if (deviceController.SetAccessPoint(mainVM.UserToken, targetDevice.IP, settings))
            {
                return string.Empty;
            }

            return Resources.ERR_SETACCESSPOINT;
        }

        /// <summary>
        /// Writes the access point to the USB device through the status monitor's mailslot; "" when done,
        /// null when the mailslot failed (it has shown its error), else the error text.
        /// </summary>
        private string SetThroughMailslot(AccessPoint settings)
        {
            // A chosen access point with a BSSID is found by that BSSID; otherwise the SSID is
            // matched as uppercase hex of its ASCII bytes, so "AB" becomes "4142".
            int index = accessPoint != null && !string.IsNullOrEmpty(accessPoint.BSSID)
                ? mainVM.GetIndexOfSelectedAP(accessPoint.BSSID)
                : mainVM.GetIndexOfSelectedAPForManualSetup(BitConverter.ToString(Encoding.ASCII.GetBytes(settings.SSID)).Replace("-", ""));
            // A negative index means no match, and NO_BSSID is sent instead of the first column of
            // the list row.
            string bssid = index >= 0 ? mainVM.AccessPointsListResponse[index][0].Trim() : NO_BSSID;

            Log.Info("SetThroughMailslot() access point index: " + index);

            // Each row holds an OID, a value and a flag; the flag is "1" only for the three text
            // values and becomes the last argument of RunMailslotClientSetter.
            string[,] values =
            {
                { OID.SetAccessPointSSID, settings.SSID, "1" },
                { OID.SetAccessPointSecurity, settings.EncryptionIndex.ToString(), "0" },
                { OID.SetAccessPointBSSID, bssid, "0" },
                { OID.SetAccessPointWEPKeyIndex, settings.WepEncryptionIndex.ToString(), "0" },
                { OID.SetAccessPointWEPKey, settings.WEPKey, "1" },
                { OID.SetAccessPointPreSharedKey, settings.PreSharedKey, "1" }
            };

            // Earlier replies are cleared so that the count check below sees only the replies to
            // these six writes.
            mainVM.ClearClientToolMailSlotResponse();
            mainVM.DeviceResponseForAPSet.Clear();

            for (int i = 0; i < values.GetLength(0); i++)
            {
                // Stops at the first write the mailslot could not take and returns null, so
                // NextPage shows no second error.
                mainVM.RunMailslotClientSetter("SET", "WIFI_SET_AP", values[i, 0], values[i, 1], values[i, 2] == "1");

                if (!mainVM.ClientMailSlotIsAvailable)
                {
                    return null;
                }
            }

            // These flags mark the replies as belonging to a set rather than a get; Join makes
            // this worker thread wait for them before the set flag is cleared.
            mainVM.IsAGetAccessPointsProcess = false;
            mainVM.IsASetAccessPointsProcess = true;
            Thread responseThread = new Thread(mainVM.PopulateClientToolMailSlotResponse);
            responseThread.Start();
            responseThread.Join();
            mainVM.IsASetAccessPointsProcess = false;

            // Fewer replies than writes sent is treated as a failed mailslot exchange and returned
            // as null.
            if (mainVM.DeviceResponseForAPSet.Count < values.GetLength(0))
            {
                return null;
            }

            if (!mainVM.IsSetAPSuccessful())
            {
                // If the mailslot has gone, null is returned; otherwise the set error text is
                // returned.
                return mainVM.ClientMailSlotIsAvailable ? Resources.ERR_SETACCESSPOINT : null;
            }

            // The settings were accepted; this checks whether the device then joined the access
            // point.
            if (!mainVM.IsAPConnectionSuccessful())
            {
                return mainVM.ClientMailSlotIsAvailable ? Resources.ERR_APCONNECTION : null;
            }

            return string.Empty;
        }

        /// <summary>
        /// Shows the chosen access point's settings, or the first options when there is none.
        /// </summary>
        private void LoadAccessPoint()
        {
            // Defaults when there is no access point: Open, with enc left null so Encryption keeps
            // the first option, Disable.
            string auth = NetworkAuthenticationOptions[0];
            string enc = null;

            if (accessPoint != null)
            {
                SSID = accessPoint.SSID;

                if (NetworkAuthenticationOptions.Contains(accessPoint.NetworkAuthenticationText))
                {
                    auth = accessPoint.NetworkAuthenticationText;
                }
                else
                {
                    // An authentication text that is not in the list is mapped from the Wlan
                    // algorithm; for example, RSNA_PSK gives index 2, WPA2-PSK.
                    auth = NetworkAuthenticationOptions[GetAuthIndex(accessPoint.Security)];
                }

                // A stored encryption text wins; when it is empty, the text is derived from the
                // cipher, so CCMP gives AES.
                enc = string.IsNullOrEmpty(accessPoint.EncryptionText) ? GetEncryptionText(accessPoint.Encryption) : accessPoint.EncryptionText;
            }

            // Setting the authentication first fills encryptionOptions, which the check below
            // needs.
            NetworkAuthentication = auth;

            // An encryption not offered for this authentication, such as WEP under WPA2-PSK, is
            // dropped and the first option stays.
            if (enc != null && encryptionOptions.Contains(enc))
            {
                Encryption = enc;
            }
        }

        /// <summary>
        /// Returns an index into NetworkAuthenticationOptions; any algorithm other than the WPA and
        /// RSNA kinds maps to Open.
        /// </summary>
        private static int GetAuthIndex(Wlan.Dot11AuthAlgorithm security)
        {
            switch (security)
            {
                case Wlan.Dot11AuthAlgorithm.WPA:
                case Wlan.Dot11AuthAlgorithm.WPAPSK:
                    return 1;
                case Wlan.Dot11AuthAlgorithm.RSNA:
                case Wlan.Dot11AuthAlgorithm.RSNA_PSK:
                    return 2;
                default:
                    return 0;
            }
        }

        /// <summary>
        /// TKIP is shown as Auto, which matches code 3 in GetSecurityCode; any cipher not listed is
        /// shown as WEP.
        /// </summary>
        private static string GetEncryptionText(Wlan.Dot11CipherAlgorithm cipher)
        {
            switch (cipher)
            {
                case Wlan.Dot11CipherAlgorithm.None:
                    return Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable;
                case Wlan.Dot11CipherAlgorithm.TKIP:
                    return Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                case Wlan.Dot11CipherAlgorithm.CCMP:
                    return Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                default:
                    return Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP;
            }
        }

        /// <summary>
        /// Unrecognized text, including Open, gets Disable and WEP; the first entry of each list
        /// becomes the default in the NetworkAuthentication setter.
        /// </summary>
        private static List<string> GetEncryptionOptions(string auth)
        {
            if (auth == Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK)
            {
                return new List<string> { Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto, Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES };
            }

            if (auth == Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK)
            {
                return new List<string> { Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES };
            }

            return new List<string> { Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable, Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP };
        }
        #endregion
    }
}
