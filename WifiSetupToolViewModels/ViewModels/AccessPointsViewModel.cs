/*
 * Drives the page that lists the wireless access points a device can see and lets the user pick
 * one or fall back to manual setup. In network mode, a login token from the device controller lets
 * a worker thread ask the wifi settings service for the list. The completion event is then
 * marshalled to the UI thread to fill AccessPoints. Otherwise, an STA thread sends per-index GET
 * requests through the main view model, waits for each batch of replies and turns the extracted
 * rows into AccessPoint objects. NotBusy and UseManualSetup are coupled, and a cached copy of the
 * chosen access point's fields survives navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Jalrovik.CSharp.Common.Services.DeviceSettings;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using WifiSetupTool.Services;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class AccessPointsViewModel : ObservableObject, IPageViewModel
    {
        private Device targetDevice;
        private AccessPoint selectedAccessPoint;
        /// <summary>
        /// Holds a copy of the selected access point's SSID, security and encryption, taken in
        /// NextPage; Reinitialize writes these back onto the same object when the user returns.
        /// </summary>
        private AccessPoint accessPointCache;
        private ObservableCollection<AccessPoint> accessPoints;
        private DeviceWifiSettingsService wifiSettings;
        private DeviceController deviceController;
        /// <summary>
        /// Set by GetAccessPointsList from the main view model; it stays 0 when no total is
        /// reported, so no GET requests are sent.
        /// </summary>
        private int numberOfAccessPoints;
        private LoggerService Log;
        /// <summary>
        /// The latest thread collecting replies for the main view model; GetAccessPointsList
        /// replaces and joins it once per access point index.
        /// </summary>
        private Thread workerThread;

        // Commands
        private ICommand nextPageCommand;
        private ICommand prevPageCommand;
        private ICommand refreshListCommand;
        private bool useManualSetup;

        private WifiSetupToolMainWindowViewModel mainVM { set; get; }
        private Boolean notBusy = true;

        /// <summary>
        /// Network-mode constructor. Only this constructor creates the device controller and the
        /// wifi settings service that the discovery path uses. It starts discovery without logging
        /// in again, so mainVM.UserToken must already hold a token, or the login error is shown.
        /// </summary>
        public AccessPointsViewModel(WifiSetupToolMainWindowViewModel mainVM, Device targetDevice)
        {
            Log = new LoggerService(typeof(AccessPointsViewModel));

            this.mainVM = mainVM;
            this.targetDevice = targetDevice;
            this.accessPointCache = new AccessPoint();
            this.NotBusy = false;

            this.deviceController = new DeviceController();
            this.wifiSettings = new DeviceWifiSettingsService(true);

            // Use login user to fetch access point list
            StartWirelessNetworkDiscovery(false);
        }

        /// <summary>
        /// Constructor for the non-network path: no device, controller or wifi settings service is
        /// set up, and nothing is fetched until RefreshListCommand runs.
        /// </summary>
        public AccessPointsViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            Log = new LoggerService(typeof(AccessPointsViewModel));

            this.mainVM = mainVM;
            this.accessPointCache = new AccessPoint();
            this.NotBusy = false;

            mainVM.HideLoadingScreen();
        }

        #region Members
        public String Name
        {
            get
            {
                return "Access Points Dialog";
            }
        }

        /// <summary>
        /// Called when the page is shown again. NotBusy is restored only outside manual setup,
        /// since manual setup forces it false. The selected object itself was handed to the next
        /// page, so copying the cached values back restores its fields as they were when NextPage
        /// ran.
        /// </summary>
        public void Reinitialize()
        {
            if (UseManualSetup == false)
            {
                NotBusy = true;
            }


            if (SelectedAccessPoint != null && accessPointCache != null)
            {
                SelectedAccessPoint.SSID = accessPointCache.SSID;
                SelectedAccessPoint.Security = accessPointCache.Security;
                SelectedAccessPoint.Encryption = accessPointCache.Encryption;
            }
        }

        #endregion

        // LIST OF DATA
        #region AccessPoints

        public AccessPoint SelectedAccessPoint
        {
            get { return selectedAccessPoint; }
            set { if (value != selectedAccessPoint) { selectedAccessPoint = value; OnPropertyChanged("SelectedAccessPoint"); } }
        }
        #endregion
        #region Commands

        public ICommand NextPageCommand
        {
            get
            {
                // Enabled while no loading screen is shown and either an access point is selected
                // or manual setup is on. In the manual case NotBusy is false, so NextPage clears
                // the selection and the next page receives null.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => NextPage(), p => (!mainVM.LoadingScreenShown && (SelectedAccessPoint != null || UseManualSetup == true))));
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
                // The command parameter must be the Window to close; a new command object is built
                // on each read.
                return new RelayCommand(o =>
                {
                    ((Window)o).Close();
                });
            }
        }
        public ICommand RefreshListCommand
        {
            get
            {
                return refreshListCommand ?? (refreshListCommand = new RelayCommand(p => RefreshFunction(), p => !mainVM.LoadingScreenShown));
            }
        }

        private void RefreshFunction()
        {
            Log.Info("RefreshFunction() Method START");
            // Network mode refreshes by logging in again with the stored credentials; every other
            // mode clears the lists and queries the device from a separate thread.
            if (mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK)
            {
                StartWirelessNetworkDiscovery(true);
            }
            else
            {
                // Turning manual setup off also sets NotBusy true through the setter, so NotBusy
                // is set back to false right after while the list is fetched.
                this.UseManualSetup = false;
                NotBusy = false;
                AccessPoints.Clear();
                ThreadStart starter = delegate
                {
                    // Clear out all the previous returned Access Points in mainVm
                    mainVM.ClearAccessPointsList();
                    mainVM.ClearDeviceResponse();

                    // call SNMP 
                    GetAccessPointsList();
                    // Queues a shutdown on this thread's own dispatcher at Background priority.
                    // Dispatcher.Run then pumps whatever was already posted to it and returns once
                    // the shutdown is reached, letting the thread end.
                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    System.Windows.Threading.Dispatcher.Run();
                };

                Thread myThread = new Thread(starter);
                myThread.SetApartmentState(ApartmentState.STA);
                myThread.Start();
            }
            Log.Info("RefreshFunction() Method END");
        }

        #endregion

        public ObservableCollection<AccessPoint> AccessPoints
        {
            get
            {
                if (accessPoints == null)
                {
                    accessPoints = new ObservableCollection<AccessPoint>();
                }
                return accessPoints;
            }
            set
            {
                accessPoints = value;
                OnPropertyChanged("AccessPoints");
            }
        }

        public bool UseManualSetup
        {
            get
            {
                return useManualSetup;
            }
            set
            {
                if (value != useManualSetup)
                {
                    useManualSetup = value;
                    // Manual setup and NotBusy are tied: turning manual setup on makes NotBusy
                    // false, and turning it off makes it true; nothing happens unless the value
                    // really changes.
                    NotBusy = !useManualSetup;
                    OnPropertyChanged("UseManualSetup");
                }
            }
        }

        public bool NotBusy
        {
            get
            {
                return notBusy;
            }
            set
            {
                if (value != notBusy)
                {
                    notBusy = value;
                    OnPropertyChanged("NotBusy");
                }
            }
        }

        // In the AccessPoints Screen, if user selects access point, we save it for proper displaying to next screen
        public void NextPage()
        {
            // NotBusy false means manual setup or a fetch still running, so the selection is
            // dropped and the next page is built with null.
            if (NotBusy == false)
            {
                SelectedAccessPoint = null;
            }

            if (SelectedAccessPoint != null)
            {
                // Copies the field values rather than the reference, so Reinitialize can later
                // restore them on the shared object.
                accessPointCache.SSID = SelectedAccessPoint.SSID;
                accessPointCache.Security = SelectedAccessPoint.Security;
                accessPointCache.Encryption = SelectedAccessPoint.Encryption;
            }

            if (mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK)
            {
                // Network mode passes the target device along; the other constructor receives only
                // the selection.
                mainVM.ChangeViewModel(new AccessPointSettingsViewModel(mainVM, targetDevice, SelectedAccessPoint, false));
            }
            else
            {
                mainVM.ChangeViewModel(new AccessPointSettingsViewModel(mainVM, SelectedAccessPoint, false));
            }
        }

        public void PrevPage()
        {
            // Outside network mode, the replies gathered in the main view model are cleared so a
            // later visit starts from an empty response list.
            if (mainVM.ApplicationData.ApplicationMode != ApplicationData.Connection.NETWORK)
            {
                // Clear out all the previous returned Access Points in mainVm
                mainVM.ClearDeviceResponse();
                mainVM.ClearAccessPointsList();
            }

            mainVM.GoBack();
        }

        private void DiscoverWirelessNetworks()
        {
            Log.Info(">>>>> DiscoverWirelessNetworks()");
            NotBusy = false;
            // Detaching before attaching keeps exactly one subscription however many refreshes
            // run, so each completion is handled once. The fetch then uses the token and device IP
            // current on this worker thread.
            wifiSettings.WirelessNetworkListDiscoverComplete -= OnWirelessNetworksDiscovered;
            wifiSettings.WirelessNetworkListDiscoverComplete += OnWirelessNetworksDiscovered;

            // Use our SNMP code to fetch the access point list
            wifiSettings.FetchWirelessNetworksFromDevice(mainVM.UserToken, this.targetDevice.IP);
            Log.Info("<<<<< DiscoverWirelessNetworks()");
        }

        private void OnWirelessNetworksDiscovered(object sender, FoundWirelessNetworkListArgs args)
        {
            Log.Info(">>>>> OnWirelessNetworksDiscovered()");
            // The event may arrive off the UI thread, so every change to AccessPoints and every
            // dialog is posted to the application dispatcher.
            Application.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                // A null argument, a null list or an empty list all switch to manual setup and
                // show the no-access-point error; otherwise the list is replaced as a whole.
                if ((args == null) || (args.AccessPoints == null) || (args.AccessPoints.Count == 0))
                {
                    mainVM.HideLoadingScreen();
                    this.UseManualSetup = true;
                    NotBusy = false;
                    MessageDialog.ShowError(Resources.ERR_NOACCESSPOINT);
                    AccessPoints.Clear();
                }
                else if (args.AccessPoints.Count > 0)
                {
                    AccessPoints.Clear();
                    foreach (AccessPoint apoint in args.AccessPoints)
                    {
                        AccessPoints.Add(apoint);
                    }

                    if (UseManualSetup == false)
                    {
                        NotBusy = true;
                    }
                }

                mainVM.HideLoadingScreen();
            }));
            Log.Info("<<<<< OnWirelessNetworksDiscovered()");
        }

        /// <param name="refresh">If true, fetch a fresh access point list from the Device/Machine/Printer. False, use previously fetched access point list.</param>
        private void StartWirelessNetworkDiscovery(Boolean refresh)
        {
            // show loading screen first
            mainVM.ShowLoadingScreen();

            // Login then fetch Access Points
            if (refresh)
            {
                // Starting value for the out parameter, which the login call overwrites.
                DeviceController.LoginResult loginResult = DeviceController.LoginResult.AccessDenied;
                USERTOKEN_ENTRY uToken = this.deviceController.LoginViaUserInput(this.targetDevice.IP, mainVM.Username, mainVM.Password, mainVM.AuthMode, out loginResult);

                Log.Error("StartWirelessNetworkDiscovery() - Login error: " + loginResult.ToString());
                // Whatever token the login call returns replaces the stored one; the null check
                // below then decides between fetching and showing the login error.
                mainVM.UserToken = uToken;
            }

            if (mainVM.UserToken != null)
            {
                // Discovery runs on a plain background thread, and its results come back through
                // OnWirelessNetworksDiscovered.
                Thread myThread = new Thread(DiscoverWirelessNetworks);
                myThread.Start();
                NotBusy = true;
            }
            else
            {
                mainVM.HideLoadingScreen();
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    NotBusy = true;
                    MessageDialog.ShowError(Resources.ERR_LOGIN);
                }));

            }
        }

        public void GetAccessPointsList()
        {
            try
            {
                // This method runs on the refresh thread, so the loading screen is raised through
                // the UI dispatcher; a failure there is only logged and the fetch goes on.
                Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    ShowSearchingDialog();
                }));
            }
            catch (Exception e)
            {
                Log.Error(e.Message);
            }

            Log.Info("GetAccessPointsList() method START");
            numberOfAccessPoints = 0;
            // The count is read only when the main view model reports a total. For example, a
            // count of 3 sends GETs with suffixes .1, .2 and .3 for each of the four OIDs, twelve
            // requests in all; indices are 1-based.
            if (mainVM.IsSetAPTotal())
            {
                mainVM.ClearDeviceResponse();
                numberOfAccessPoints = mainVM.GetNumberOfAccessPoints();
            }

            mainVM.IsASetAccessPointsProcess = false;
            for (int i = 0; i < numberOfAccessPoints; i++)
            {
                mainVM.RunMailslotClientGetter("GET", "WIFI_LIST", OID.AccessPointsBSSID + "." + (i + 1));
                mainVM.RunMailslotClientGetter("GET", "WIFI_LIST", OID.AccessPointsSSID + "." + (i + 1));
                mainVM.RunMailslotClientGetter("GET", "WIFI_LIST", OID.AccessPointsSecurity + "." + (i + 1));
                mainVM.RunMailslotClientGetter("GET", "WIFI_LIST", OID.AccessPointsRSSI + "." + (i + 1));

                mainVM.IsExtractionDone = false;
                mainVM.IsAGetAccessPointsProcess = true;

                // One collector thread per index is started after that index's four requests and
                // joined before the next index, so replies are gathered one access point at a
                // time.
                workerThread = new Thread(mainVM.PopulateClientToolMailSlotResponse);
                workerThread.Start();

                while (workerThread.ThreadState == ThreadState.Unstarted) ;
                workerThread.Join();
            }

            // Turns the gathered replies into AccessPointsListResponse rows, read below as [0]
            // BSSID, [1] SSID in hex, [2] security code and [3] RSSI.
            mainVM.ExtractValuesFromReturnedAPInfo();

            try
            {
                for (int j = 0; j < mainVM.AccessPointsListResponse.Count; j++)
                {
                    // Defaults kept when the security code is outside 0 to 4: open authentication
                    // with automatic encryption.
                    String securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                    String encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                    String bssidVal = (mainVM.AccessPointsListResponse)[j][0];
                    // The SSID arrives as hex pairs, possibly dash-separated, and its bytes are
                    // read as ASCII.
                    String ssidVal = Encoding.ASCII.GetString(FromHex((mainVM.AccessPointsListResponse)[j][1]));
                    // A value that is not a valid Int16 throws. The catch below then ends the
                    // loop, so later rows are not added and NotBusy is not restored, but the
                    // loading screen is still hidden.
                    Int16 rssiVal = Int16.Parse((mainVM.AccessPointsListResponse)[j][3]);
                    Int16 securityVal = Int16.Parse((mainVM.AccessPointsListResponse)[j][2]);

                    // For example, code 1 gives open authentication with WEP, code 2 gives
                    // WPA2/WPA PSK with AES, and code 4 gives WPA2 PSK with AES.
                    if (securityVal == 0)
                    {
                        securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                        encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Disable;
                    }
                    else if (securityVal == 1)
                    {
                        securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_Open;
                        encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_WEP;
                    }
                    else if (securityVal == 2)
                    {
                        securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK;
                        encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    }
                    else if (securityVal == 3)
                    {
                        securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_WPA_PSK;
                        encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_Auto;
                    }
                    else if (securityVal == 4)
                    {
                        securityString = Resources.ConfirmAccessPointsSettingsScreen_NetworkAuth_WPA2_PSK;
                        encryptionString = Resources.ConfirmAccessPointsSettingsScreen_Encryption_AES;
                    }

                    // The locals are declared inside the loop, so each posted lambda captures its
                    // own row's values; items are added on the UI thread in row order.
                    Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                    {
                        accessPoints.Add(new AccessPoint(bssidVal, ssidVal, securityString, encryptionString, rssiVal));
                    }));
                }

                if (UseManualSetup == false)
                {
                    NotBusy = true;
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex.Message);
            }
            Log.Info("GetAccessPointsList() method END");
            // Reached on both the success and the failure path.
            mainVM.HideLoadingScreen();
        }

        /// <summary>
        /// Shows the dialog for searching of device(s)
        /// </summary>
        private void ShowSearchingDialog()
        {
            mainVM.SetLoadingMessage(OID.SEARCHING);
            mainVM.ShowLoadingScreen();
        }

        /// <summary>
        /// Converts hex string to byte array
        /// </summary>
        /// <param name="hex">String to be converted</param>
        /// <returns>Returns Byte Array of the SSID</returns>
        private byte[] FromHex(string hex)
        {
            // For example, "4A-6F" becomes "4A6F" and then the bytes 0x4A, 0x6F. With an odd
            // number of digits, integer division drops the last one, and a non-hex pair makes
            // Convert.ToByte throw FormatException.
            hex = hex.Replace("-", "");
            byte[] raw = new byte[hex.Length / 2];
            for (int i = 0; i < raw.Length; i++)
            {
                raw[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return raw;
        }
    }
}
