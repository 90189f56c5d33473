/*
 * Drives a wizard-style Wi-Fi setup window and, in USB mode, exchanges requests and replies with a
 * device over two mailslots. Requests go out as colon-separated GET or SET strings; a background
 * server thread files each reply either into one response string, for a fixed set of OIDs, or into
 * a lock-guarded list. Each request method clears the shared response state, sends, then runs
 * PopulateClientToolMailSlotResponse on a worker thread and joins it, so it blocks until
 * ParseDeviceResponse fills the value and status lists or strikes run out. Page navigation uses a
 * stack of page view models.
 */
using System;
using System.Collections.Generic; 
using System.ComponentModel; 
using System.Linq; 
using System.Text; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Documents; 
using System.Windows.Input; 
using System.Threading; 
using System.Windows.Threading; 

using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Models; 
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.Helpers;
using Device = Jalrovik.CSharp.Common.Models.Device;
using Jalrovik.CSharp.Common.Services.DeviceSettings;
using System.Management;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// Main ViewModel
    /// - Contain all general methods used by all viewmodels
    /// - Handles mailslot communication between app and device
    /// </summary>
    public class WifiSetupToolMainWindowViewModel : ObservableObject
    {
        #region Event Declaration
        /// <summary>
        /// Raised by OpenWindow with a null sender; OpenWindow invokes it directly, so a handler
        /// must be attached before OpenWindow runs or the call throws NullReferenceException.
        /// </summary>
        public event EventHandler OpenWindowEvent;
        /// <summary>
        /// Raised by ShowLoadingScreen at most once until HideLoadingScreen raises
        /// CloseLoadingScreen, because LoadingScreenShown gates both.
        /// </summary>
        public event EventHandler OpenLoadingScreen;
        /// <summary>
        /// Raised on the UI thread through the dispatcher by HideLoadingScreen, and only while
        /// LoadingScreenShown is true.
        /// </summary>
        public event EventHandler CloseLoadingScreen;
        #endregion 

        #region Class Members
        /// <summary>
        /// Navigation history: the constructor pushes the first page, ChangeViewModel pushes each
        /// new page and GoBack pops, so the top matches CurrentPage as long as pages change only
        /// through these methods.
        /// </summary>
        private Stack<IPageViewModel> viewmodelFlow;
        private LoggerService Log = new LoggerService(typeof(WifiSetupToolMainWindowViewModel));
        private DeviceController deviceController;
        public LoadingScreenViewModel LoadingScreen;
        private List<int> garbageAP = new List<int>();
        /// <summary>
        /// Loop condition of RunMailslotServer; CloseHandler sets it to false, which ends the loop
        /// at its next check and lets the server thread exit.
        /// </summary>
        private bool isWSTMailSlotRunning = true;
        
        /// <summary>
        /// Set by ParseDeviceResponse or by the strike limit to end the wait loop in
        /// PopulateClientToolMailSlotResponse; reset at the start of each wait and by
        /// ClearDeviceResponse.
        /// </summary>
        private bool isExtractionDone = false;
        /// <summary>
        /// Chooses how ParseDeviceResponse reads a reply: true after a GET, so status lies between
        /// STATUS= and TYPE and list replies become a new access-point row; false after a SET.
        /// </summary>
        private bool isAGetterProcess = false;
        /// <summary>
        /// Shared between threads: the server thread overwrites it for every message through
        /// HasOneTimeResponse, and PopulateClientToolMailSlotResponse reads it to decide whether
        /// the single response string completes the wait.
        /// </summary>
        private bool isOneTimeResponseProcess = true;

        /// <summary>
        /// Multi-message replies collected by the server thread; every add, copy and clear locks on
        /// this list object, so the same instance has to stay in place while the server runs.
        /// </summary>
        public List<string> clientToolMailSlotResponse = new List<string>();
        /// <summary>
        /// Latest single-message reply; each new one-time message overwrites it, and an empty value
        /// means no reply yet.
        /// </summary>
        public string clientToolMailSlotResponseStr = "";
        private int clientToolMailSlotResponseIndex = 0;
        /// <summary>
        /// Values parsed from the single response string, one per parsed reply; request methods
        /// read only element 0 and clear the list afterwards.
        /// </summary>
        public List<string> deviceResponseValue = new List<string>();
        /// <summary>
        /// Collects list messages received after a SET when the one-time string is empty; none of
        /// the clear methods in this class empty it.
        /// </summary>
        public List<string> deviceResponseForAPSet = new List<string>();
        /// <summary>
        /// Status text parsed alongside each value; for a single reply ParseDeviceResponse adds to
        /// both lists together, so a status at index 0 implies a value at index 0.
        /// </summary>
        public List<string> deviceResponseStatus = new List<string>();
        /// <summary>
        /// One row per GET whose reply came as a list: each row holds the raw messages in arrival
        /// order until ExtractValuesFromReturnedAPInfo turns the first four into their VALUE= text.
        /// </summary>
        public List<List<string>> accessPointsListResponse = new List<List<string>>();

        /// <summary>
        /// Outgoing mailslot name, used by the client created in InitWSTMailslotServer; both names
        /// end in the device name so each device gets its own pair.
        /// </summary>
        private string CT_MAILSLOT;
        /// <summary>
        /// Incoming mailslot name that RunMailslotServer listens on.
        /// </summary>
        private string WST_MAILSLOT;

        private IPageViewModel currentPageViewModel;
        private DiscoveryParameters parameters;
        private Device targetDevice;
        private USERTOKEN_ENTRY userToken;
        private bool setupFinished;
        private string username;
        private string password;
        private DeviceController.AuthMode authMode;
        private bool loadingScreenShown;
        private string generatedPIN;
        private string deviceName;
        private string cancelWPSSteps;
        private string loadingMessage;
        /// <summary>
        /// Created only in USB mode, by InitWSTMailslotServer; every request method sends through
        /// it.
        /// </summary>
        private MailslotClient client;
        /// <summary>
        /// Set to true before each send and false when sending fails; request methods check it
        /// right after sending, and the wait loop stops as soon as it is false.
        /// </summary>
        private bool clientMailSlotIsAvailable;
        private int totalAccessPoints;
        private bool isAGetAccessPointsProcess;
        private bool isASetAccessPointsProcess;
        /// <summary>
        /// Counts consecutive 10 ms polls with no usable reply; PopulateClientToolMailSlotResponse
        /// gives up once it exceeds OID.DEVICE_STRIKES. It is not reset when a wait starts;
        /// ParseDeviceResponse and both clear methods reset it.
        /// </summary>
        private int deviceResponseStrikes;
        #endregion

        #region Constructor
        public WifiSetupToolMainWindowViewModel(ApplicationData applicationData)
        {
            // ApplicationData must be assigned first: the mailslot names, the loading message and
            // the USB check all read it.
            ApplicationData = applicationData;

            CT_MAILSLOT = "cydalio\\kmstmvm300\\send\\" + ApplicationData.DeviceName;
            WST_MAILSLOT = "jalrovik\\utility\\wifisetuptool\\" + ApplicationData.DeviceName;

            Log.Debug("CT_MAILSLOT: " + CT_MAILSLOT);
            Log.Debug("WST_MAILSLOT: " + WST_MAILSLOT);

            // Only NETWORK mode sets a loading message here; in other modes it stays null until
            // something assigns it.
            if (ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK)
            {
                LoadingMessage = HelperClasses.Properties.Resources.LoadingMessage;
            }

            // In USB mode the mailslot client is created and the listener thread started before
            // any page exists, so replies can be received as soon as the first page sends a
            // request.
            if (ApplicationData.ApplicationMode == ApplicationData.Connection.USB)
            {
                // Start WST mailslot server
                InitWSTMailslotServer();
            }

            // In this class the controller is used only to log out in CloseHandler.
            deviceController = new DeviceController();

            Parameters = DiscoveryParameters.Default;
            // The first page gets a reference to this view model and becomes the bottom of the
            // navigation stack pushed below.
            CurrentPage = new WifiConfigSelectionViewModel(this);

            viewmodelFlow = new Stack<IPageViewModel>();
            viewmodelFlow.Push(CurrentPage); 
        }
        #endregion
         
        #region Properties With Notifications 
        /// <summary>
        /// Pointer of current CurrentPage in the flow
        /// </summary>
        public IPageViewModel CurrentPage
        {
            get
            {
                return currentPageViewModel;
            }
            set
            { 
                // Notifies only when the reference changes; assigning the same page again raises
                // nothing.
                if (currentPageViewModel != value)
                {
                    currentPageViewModel = value;
                    OnPropertyChanged("CurrentPage"); 
                }
            }
        }

        public DiscoveryParameters Parameters
        {
            get { return parameters; }
            set { parameters = value; }
        }
        public ApplicationData ApplicationData { get; set; }

        public Device TargetDevice
        {
            get { return targetDevice; }
            set { targetDevice = value; }
        }
        public USERTOKEN_ENTRY UserToken
        {
            get { return userToken; }
            set { userToken = value; }
        }
        public bool SetupFinished
        {
            get { return setupFinished; }
            set { setupFinished = value; }
        }
        public string Username
        {
            get { return username; }
            set { username = value; }
        }
        public string Password
        {
            get { return password; }
            set { password = value; }
        }
        public DeviceController.AuthMode AuthMode
        {
            get { return authMode; }
            set { authMode = value; }
        }
        #endregion

        #region Methods
        #region Mode Switching
        /// <summary>
        /// Shows the page and records it, so GoBack can return to whatever was on screen before.
        /// </summary>
        public void ChangeViewModel(IPageViewModel page)
        {
            CurrentPage = page; 
            viewmodelFlow.Push(CurrentPage);
        }

        public void GoBack()
        {
            // Stack enumeration runs from the top, so ElementAt(1) is the page below the current
            // one; with only the first page on the stack this throws ArgumentOutOfRangeException.
            CurrentPage = viewmodelFlow.ElementAt(1);
            // The earlier page is reused, not recreated, and Reinitialize is called on it before
            // the current page is removed from the stack.
            CurrentPage.Reinitialize();
            viewmodelFlow.Pop();
        }
        #endregion

        #region Window Event Handlers
        public void OpenWindow()
        {
            OpenWindowEvent(null, EventArgs.Empty);
        }

        /// <summary>
        /// CloseHandler method is called via CloseCommand
        /// </summary>
        /// <returns></returns>
        public bool CloseHandler()
        {
            // Returns whether the window may close: without a finished setup the user is asked,
            // and only a confirmed close logs out of a networked device and stops the mailslot
            // listener.
            Log.Info("CloseHandler() Method Called >> SetupFinished: " + SetupFinished);

            bool canClosed = true;

            if (SetupFinished)
                canClosed = true;
            else
                canClosed = MessageDialog.ShowExitDialog();

            if (canClosed)
            {
                if (ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK)
                {
                    // Logs out only when a session exists and a target IP is known; the token is
                    // cleared so a second close does not log out again.
                    if (UserToken != null && TargetDevice != null)
                    {
                        deviceController.Logout(UserToken, TargetDevice.IP);
                        UserToken = null;
                    }
                }

                // turn off threads
                isWSTMailSlotRunning = false;

                Log.Info("############# Shutting down Wi-Fi Setup Tool #############");
            }

            return canClosed;
        }
        #endregion

        #region Loading Screen Handlers
        public bool LoadingScreenShown
        {
            get
            {
                return loadingScreenShown;
            }
            set
            {
                loadingScreenShown = value;
                OnPropertyChanged("LoadingScreenShown");
                // Makes WPF re-evaluate command CanExecute, so commands that depend on the loading
                // state update at once.
                CommandManager.InvalidateRequerySuggested();
            }
        }
        public void ShowLoadingScreen()
        {
            // Runs on the calling thread, unlike HideLoadingScreen; the flag keeps repeated calls
            // from opening a second screen, and without a subscriber nothing happens and the flag
            // stays false.
            if (!LoadingScreenShown && OpenLoadingScreen != null)
            {
                OpenLoadingScreen(null, EventArgs.Empty);
                LoadingScreenShown = true;
            }
        }

        public void HideLoadingScreen()
        {
            // The close is queued on the UI dispatcher and the flag is checked there, so this can
            // be called from worker threads; the catch covers only the queuing call, since
            // exceptions inside the queued action surface later on the UI thread.
            try
            {
                // Make sure it is run from the GUI thread
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // The flag is read when the queued action runs, not when HideLoadingScreen is
                    // called.
                    if (LoadingScreenShown && CloseLoadingScreen != null)
                    {
                        CloseLoadingScreen(null, EventArgs.Empty);
                        LoadingScreenShown = false;
                    }
                }));
            }
            catch (Exception ex)
            {
                Log.Error("Error in HideLoadingScreen: " + ex.Message);
            }
        }
        #endregion
        #endregion

        #region External Device Related Methods
        public string GeneratedPIN
        {
            get { return generatedPIN; }
            set { generatedPIN = value; }
        }
        public string DeviceName
        {
            get { return deviceName; }
            set { deviceName = value; }
        }
        public string CancelWPSSteps
        {
            get { return cancelWPSSteps; }
            set { cancelWPSSteps = value; }
        }
        public string LoadingMessage
        {
            get { return loadingMessage; }
            set { loadingMessage = value; }
        }
        public bool IsExtractionDone
        {
            get { return isExtractionDone; }
            set { isExtractionDone = value; }
        }
        public bool IsOneTimeResponseProcess
        {
            get { return isOneTimeResponseProcess; }
            set { isOneTimeResponseProcess = value; }
        }
        public bool IsAGetAccessPointsProcess
        {
            get { return isAGetAccessPointsProcess; }
            set { isAGetAccessPointsProcess = value; }
        }
        public bool IsASetAccessPointsProcess
        {
            get { return isASetAccessPointsProcess; }
            set { isASetAccessPointsProcess = value; }
        }
        public int DeviceResponseStrikes
        {
            get { return deviceResponseStrikes; }
            set { deviceResponseStrikes = value; }
        }
        public bool ClientMailSlotIsAvailable
        {
            get { return clientMailSlotIsAvailable; }
            set { clientMailSlotIsAvailable = value; }
        }
        public int TotalAccessPoints
        {
            get { return totalAccessPoints; }
            set { totalAccessPoints = value; }
        }

        public List<string> ClientToolMailSlotResponse
        {
            get { return clientToolMailSlotResponse; }
            set { clientToolMailSlotResponse = value; }
        }
        public List<string> DeviceResponseValue
        {
            get { return deviceResponseValue; }
            set { deviceResponseValue = value; }
        }
        public List<string> DeviceResponseForAPSet
        {
            get { return deviceResponseForAPSet; }
            set { deviceResponseForAPSet = value; }
        }
        public List<string> DeviceResponseStatus
        {
            get { return deviceResponseStatus; }
            set { deviceResponseStatus = value; }
        }
        public List<List<string>> AccessPointsListResponse
        {
            get { return accessPointsListResponse; }
            set { accessPointsListResponse = value; }
        }

        #region Methods
        #region Mailslot Related 
        /// <summary>
        /// Functions that initialize and start the mailslot server thread
        /// </summary>
        private void InitWSTMailslotServer()
        {
            // Client and server are set up together; the server runs on its own thread because its
            // loop does not return until isWSTMailSlotRunning turns false.
            client = new MailslotClient(CT_MAILSLOT);

            // A new Thread is a foreground thread by default, so the process stays alive until
            // this loop ends.
            Thread serverThread = new Thread(RunMailslotServer);
            serverThread.Start();
            serverThread.Priority = ThreadPriority.Highest;
        }

        /// <summary>
        /// Functions that will run the server thread. Constantly waiting for message from the device
        /// </summary>
        private void RunMailslotServer()
        {
            Console.WriteLine("[Info] Running WST mailslot server");
            Log.Info("Running WST mailslot server");

            using (MailslotServer server = new MailslotServer(WST_MAILSLOT))
            {
                // WST Mailslot is running ==> while true
                while (isWSTMailSlotRunning)
                {
                    // A null result means no message; the loop then sleeps 10 ms and polls again.
                    string message = server.GetNextMessage();

                    if (message != null)
                    {
                        Log.Info("MAILSLOT SERVER MESSAGE: " + message);
                        // Classification also overwrites the shared IsOneTimeResponseProcess flag
                        // that a running wait loop reads.
                        IsOneTimeResponseProcess = HasOneTimeResponse(message);

                        if (IsOneTimeResponseProcess)
                        {
                            // Only the latest one-time reply is kept; an earlier one not yet
                            // parsed is overwritten.
                            clientToolMailSlotResponseStr = message;
                        }
                        else
                        {
                            // Messages for the ignored OIDs in IsGarbageOIDS never enter the list,
                            // so they do not count toward the list thresholds in
                            // PopulateClientToolMailSlotResponse.
                            if (!IsGarbageOIDS(message))
                            {
                                // The lock matches the ones in ParseDeviceResponse and the clear
                                // methods, so the list is not modified while it is being copied or
                                // cleared.
                                lock (ClientToolMailSlotResponse)
                                {
                                    ClientToolMailSlotResponse.Add(message);
                                }
                            }
                        }

                        Console.WriteLine("[Message] {0}", message);
                    }

                    // The pause applies after every poll, message or not, so each loop pass takes
                    // at least 10 ms and takes at most one message.
                    Thread.Sleep(10);
                }

            }
            Console.WriteLine("[Info] Stopping server...");
            Log.Info("Stopping WST mailslot server");
        }

        /// <summary>
        /// Function that sends message command to the device 
        /// </summary>
        /// <param name="command">GET</param>
        /// <param name="label"></param>
        /// <param name="oid"></param>
        public void RunMailslotClientGetter(string command, string label, string oid)
        {
            // Example: ("GET", "MODEL_NAME", oid) sends "GET:MODEL_NAME:" followed by the OID
            // text. Setting isAGetterProcess makes ParseDeviceResponse read the status between
            // STATUS= and TYPE.
            isAGetterProcess = true;
            // Availability is set before the send so a previous failure does not block this
            // request; only a Win32Exception resets it to false, other exception types reach the
            // caller.
            ClientMailSlotIsAvailable = true;

            try
            {
                client.SendMessage(string.Format("{0}:{1}:{2}", command, label, oid));
            }
            catch (Win32Exception ex)
            {
                Log.Error("! ! ! MAIL SLOT CONNECTION ERROR ! ! !");
                Log.Error("Message: " + ex.Message);
                Log.Error("ErrorCode: " + ex.ErrorCode);
                Log.Error("NativeErrorCode: " + ex.NativeErrorCode);
                Log.Error("StackTrace: " + ex.StackTrace);
                Log.Error("Source: " + ex.Source); 

                Log.Error("BaseException Message: " + ex.GetBaseException().Message); 

                // The error dialog is queued to the UI dispatcher, so it appears only once the UI
                // thread is free.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageDialog.ShowError(HelperClasses.Properties.Resources.ERR_MAILSLOTNORESPONSE);
                }));

                // Callers check ClientMailSlotIsAvailable right after sending and stop before
                // starting a wait.
                ClientMailSlotIsAvailable = false;
                HideLoadingScreen();
            }

            return;
        }

        /// <summary>
        /// Function that sends message command to the device 
        /// </summary>
        /// <param name="command">SET</param>
        /// <param name="label"></param>
        /// <param name="oid"></param>
        /// <param name="valueSet"></param>
        /// <param name="isStringValue"></param>
        public void RunMailslotClientSetter(string command, string label, string oid, string valueSet, bool isStringValue)
        {
            // A SET reply is read with GetStatusFromSetPJLResponse, which keeps everything after
            // STATUS=.
            isAGetterProcess = false;
            ClientMailSlotIsAvailable = true;

            if (isStringValue)
            {
                // Example: value abc with isStringValue true is sent as SET:label:oid:"abc";
                // numeric values such as 1 or 3 go out unquoted.
                valueSet = "\"" + valueSet + "\"";
            }

            try
            {
                client.SendMessage(string.Format("{0}:{1}:{2}:{3}", command, label, oid, valueSet));
            }
            catch (Exception ex)
            {
                // Unlike the getter, any exception type is caught here.
                Log.Error("MAIL SLOT CONNECTION ERROR: " + ex.Message);

                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    MessageDialog.ShowError(HelperClasses.Properties.Resources.ERR_MAILSLOTNORESPONSE);
                }));

                ClientMailSlotIsAvailable = false;
                HideLoadingScreen();
            }
            return;
        }

        /// <summary>
        /// Runs on a worker thread that each request method starts and joins right away; it only
        /// waits for and parses the reply, and its results land in the shared value, status and
        /// access-point lists.
        /// </summary>
        public void PopulateClientToolMailSlotResponse()
        {
            // Starts each wait with no result; the strike count is not reset here.
            isExtractionDone = false;

            // The two steps make the modes exclusive at the start of the wait: either access-point
            // flag turns off one-time mode, and one-time mode clears both flags.
            if (IsAGetAccessPointsProcess || IsASetAccessPointsProcess)
            {
                IsOneTimeResponseProcess = false;
            }

            if (IsOneTimeResponseProcess)
            {
                IsAGetAccessPointsProcess = false;
                IsASetAccessPointsProcess = false;
            }

            // Loops until a reply is parsed, strikes run out, or a send failure clears
            // ClientMailSlotIsAvailable.
            while (!isExtractionDone && ClientMailSlotIsAvailable)
            {
                // Completion conditions: an access-point SET or GET must have collected at least
                // its OID threshold of list messages, or in one-time mode the reply string must be
                // non-empty. Because the server thread rewrites isOneTimeResponseProcess per
                // message, the mode can change during the wait.
                if ((IsASetAccessPointsProcess && (ClientToolMailSlotResponse.Count >= OID.SET_ACCESS_POINT)) ||
                    (IsAGetAccessPointsProcess && (ClientToolMailSlotResponse.Count >= OID.GET_ACCESS_POINTS)) ||
                    (isOneTimeResponseProcess && !string.IsNullOrEmpty(clientToolMailSlotResponseStr)))
                {
                    ParseDeviceResponse();
                }
                else
                {
                    // Each idle poll costs at least 10 ms, so starting from 0 the wait lasts
                    // roughly (OID.DEVICE_STRIKES + 1) × 10 ms before the error dialog; the dialog
                    // is queued to the UI thread because this runs on a worker.
                    deviceResponseStrikes++;
                    if (deviceResponseStrikes > OID.DEVICE_STRIKES)
                    {
                        isExtractionDone = true;

                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            MessageDialog.ShowError(HelperClasses.Properties.Resources.ERR_MAILSLOTNORESPONSE);
                        }));
                    }
                }
                Thread.Sleep(10);
            }

            return;
        }

        ///<summary>
        ///Parses clientToolMailSlotResponse and save the extracted objects
        ///Extracted objects can then be accessed using the same indices as the clientToolMailSlotResponse 
        ///</summary>
        private void ParseDeviceResponse()
        {
            // The single response string takes priority over the list; it is not cleared here,
            // ClearDeviceResponse and ClearClientToolMailSlotResponse do that.
            if (!string.IsNullOrEmpty(clientToolMailSlotResponseStr))
            {
                // Example: for a reply ending in VALUE="12" the value is 12, and for a GET whose
                // text holds STATUS=0 TYPE the status is "0 " with its trailing space, which
                // callers remove with Trim.
                DeviceResponseValue.Add(GetValueFromPJLResponse(clientToolMailSlotResponseStr));

                if (isAGetterProcess)
                {
                    DeviceResponseStatus.Add(RetrieveValue(clientToolMailSlotResponseStr, "STATUS=", "TYPE"));
                }
                else
                {
                    DeviceResponseStatus.Add(GetStatusFromSetPJLResponse(clientToolMailSlotResponseStr));
                }

                // Resetting strikes after success gives the next wait its full timeout.
                isExtractionDone = true;
                deviceResponseStrikes = 0;
            }
            else
            {
                // List replies are handled only when the string is empty; the count check avoids
                // adding an empty row.
                if (ClientToolMailSlotResponse.Count > 0)
                {
                    deviceResponseStrikes = 0;

                    if (isAGetterProcess)
                    {
                        // A GET adds one new row holding every message collected so far, then
                        // empties the shared list inside the same lock, so no message is copied
                        // twice or lost between copy and clear.
                        AccessPointsListResponse.Add(new List<string>());

                        lock (ClientToolMailSlotResponse)
                        {
                            for (int i = 0; i < ClientToolMailSlotResponse.Count; i++)
                            {
                                AccessPointsListResponse[AccessPointsListResponse.Count - 1].Add(ClientToolMailSlotResponse[i]);
                            }
                            ClientToolMailSlotResponse.Clear();
                        }

                        isExtractionDone = true;
                    }
                    else
                    {
                        lock (ClientToolMailSlotResponse)
                        {
                            for (int i = 0; i < ClientToolMailSlotResponse.Count; i++)
                            {
                                // A SET appends the messages to deviceResponseForAPSet instead of
                                // creating a row.
                                deviceResponseForAPSet.Add(ClientToolMailSlotResponse[i]);
                            }
                            ClientToolMailSlotResponse.Clear();
                        }

                        isExtractionDone = true;
                    }

                    Log.Info("ParseDeviceResponse() Method >> Multiple Response Value Extracted");
                }
            }
        }
        #endregion

        #region Mail Slot Request Handlers
        /// <summary>
        /// Requests a PIN and hex-decodes the reply; returns true whenever any value arrived, even
        /// if decoding yields an empty string, in which case GeneratedPIN keeps its old value.
        /// </summary>
        public bool GeneratePINSuccessful()
        {
            Log.Info("GeneratePINSuccessful() Method Called");
            RunMailslotClientGetter("GET", "GEN_PIN", OID.WPSPin);

            if (!ClientMailSlotIsAvailable)
            {
                Log.Info("GeneratePINSuccessful() Method >> Cannot proceed - Mail Slot Error");
                return false;
            }

            // Do other tasks if it is made an asynchronous call
            Log.Info("GeneratePINSuccessful() Method >> Start Thread");
            // The request is already sent; the worker only waits for and parses the reply.
            Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
            t1.Start();

            while (t1.ThreadState == ThreadState.Unstarted) ;
            // After the spin above sees the worker leave the Unstarted state, Join blocks this
            // thread until the wait loop ends, so the method is synchronous for its caller.
            Thread.Sleep(1);
            t1.Join();

            Log.Info("GeneratePINSuccessful() Method >> End Thread");

            if (DeviceResponseValue.Count > 0)
            {
                Log.Info("GeneratePINSuccessful() Method >> Get Response");

                // Quotes become spaces and are trimmed off before decoding; a non-hex character
                // makes Convert.ToByte throw FormatException, which is not caught here.
                string pinstr = ConvertFromHexToString(DeviceResponseValue[0].Replace('"', ' ').Trim());

                if (!string.IsNullOrEmpty(pinstr))
                {
                    generatedPIN = pinstr;
                }

                Log.Debug("PIN received");

                // Clearing leaves the shared lists empty for the next request.
                ClearDeviceResponse();

                return true;
            }
            else
            {
                Log.Info("GeneratePINSuccessful() Method >> No Response");
                ClearDeviceResponse();
                return false;
            }
        }

        public bool GetModelNameThroughPJL()
        {
            Log.Info("GetModelNameThroughPJL() Method Called");
            // Follows the same send, wait and clear sequence as GeneratePINSuccessful.
            RunMailslotClientGetter("GET", "MODEL_NAME", OID.ModelName);

            if (!ClientMailSlotIsAvailable)
            {
                Log.Info("GetModelNameThroughPJL() Method >> Cannot proceed - Mail Slot Error");
                return false;
            }

            // Do other tasks if it is made an asynchronous call
            Log.Info("GetModelNameThroughPJL() Method >> Start Thread");
            Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
            t1.Start();

            while (t1.ThreadState == ThreadState.Unstarted) ;
            Thread.Sleep(1);
            t1.Join();

            Log.Info("GetModelNameThroughPJL() Method >> End Thread");

            if (DeviceResponseValue.Count > 0)
            {
                Log.Info("GetModelNameThroughPJL() Method >> Get Response === " + DeviceResponseValue[0]);

                string modelStr = ConvertFromHexToString(DeviceResponseValue[0].Replace('"', ' ').Trim());

                if (!string.IsNullOrEmpty(modelStr))
                {
                    // A model name already set elsewhere is kept; the device value only fills an
                    // empty one.
                    if (string.IsNullOrEmpty(ApplicationData.ModelName))
                    {
                        ApplicationData.ModelName = modelStr;
                    }
                }

                Log.Debug("Model Name: " + modelStr);

                ClearDeviceResponse();

                return true;
            }
            else
            {
                Log.Info("GetModelNameThroughPJL() Method >> No Response");
                ClearDeviceResponse();
                return false;
            }
        }

        /// <summary>
        /// Returns the access-point total reported by the device and also stores it in
        /// TotalAccessPoints.
        /// </summary>
        public int GetNumberOfAccessPoints()
        {
            Log.Info("GetNumberOfAccessPoints() Method Called");
            // Cleared before the first attempt as well as inside each attempt through
            // ClearClientToolMailSlotResponse.
            clientToolMailSlotResponseStr = "";

            // Up to five attempts; a non-numeric or missing reply counts as 0 and triggers the
            // next attempt, while a send failure stops at once with 0.
            for (int retry = 0; retry < 5; retry++)
            {
                ClearClientToolMailSlotResponse();

                // 1.3.6.1.4.1.1347.40.39.1.1.10.1.1(total number of access points)
                RunMailslotClientGetter("GET", "WIFI_LIST", OID.AccessPointsTotal);

                if (!ClientMailSlotIsAvailable)
                {
                    Log.Info("GetNumberOfAccessPoints() Method >> Cannot proceed - Mail Slot Error");
                    TotalAccessPoints = 0;
                    break;
                }

                // Do other tasks if it is made an asynchronous call
                Log.Info("GetNumberOfAccessPoints() Method >> Start Thread");
                Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
                t1.Start();

                while (t1.ThreadState == ThreadState.Unstarted) ;
                Thread.Sleep(1);
                t1.Join();

                Log.Info("GetNumberOfAccessPoints() Method >> End Thread");

                if (DeviceResponseValue.Count > 0)
                {
                    Log.Info("GetNumberOfAccessPoints() Method >> Get Response");

                    // Only a non-empty all-digit reply counts, so "-1" or "none" give 0. Example:
                    // " 7 " trims to "7" and 7 is returned. Int16.Parse throws OverflowException
                    // for digit strings above 32767.
                    if (!DeviceResponseValue[0].Trim().Equals("") && DeviceResponseValue[0].Trim().All(char.IsDigit))
                    {
                        TotalAccessPoints = Int16.Parse(DeviceResponseValue[0].Trim());

                        Log.Debug("No. of Access Points: " + TotalAccessPoints);

                        ClearDeviceResponse();

                        return TotalAccessPoints;
                    }
                    else
                    {
                        TotalAccessPoints = 0;

                        Log.Debug("No. of Access Points: " + TotalAccessPoints);

                        ClearDeviceResponse();
                    }
                }
                else
                {
                    Log.Info("GetNumberOfAccessPoints() Method >> No Response");
                    ClearDeviceResponse();
                    TotalAccessPoints = 0;
                }
            }

            Log.Info("GetNumberOfAccessPoints() Method END");

            // Reached after five failed attempts or a send failure; TotalAccessPoints is then 0.
            return TotalAccessPoints;
        }

        public bool IsSetAPSuccessful()
        {
            Log.Info("IsSetAPSuccessful() Method Called");

            // Clears collected replies and status before sending so element 0 belongs to this
            // request.
            ClearClientToolMailSlotResponse();

            DeviceResponseStatus.Clear();

            bool returnValue = false;
            IsExtractionDone = false;

            // Sends the value 1, unquoted, to the complete-configuration OID.
            RunMailslotClientSetter("SET", "WIFI_SET_AP", OID.CompleteAPSetConfiguration, "1", false);
            if (!ClientMailSlotIsAvailable)
            {
                Log.Info("IsSetAPSuccessful() Method >> Cannot proceed - Mail Slot Error");
                return false;
            }

            // Do other tasks if it is made an asynchronous call
            Log.Info("IsSetAPSuccessful() Method >> Start Thread");
            Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
            t1.Start();

            while (t1.ThreadState == ThreadState.Unstarted) ;
            Thread.Sleep(1);
            t1.Join();

            Log.Info("IsSetAPSuccessful() Method >> End Thread");

            if (DeviceResponseStatus.Count > 0)
            {
                Log.Info("IsSetAPSuccessful() Method >> Get Response");
                Log.Debug("Status of Setting AP: " + DeviceResponseStatus[0].Trim());

                // Status 0 means success; any other text returns false at once. On success the
                // response lists stay filled until the next clear.
                if (!DeviceResponseStatus[0].Trim().Equals("0"))
                {
                    return false;
                }
                else
                {
                    returnValue = true;
                }
            }
            else
            {
                Log.Info("IsSetAPSuccessful() Method >> No Response");
                returnValue = false;
            }

            Log.Info("IsSetAPSuccessful() Method END");

            return returnValue;
        }


        /// <summary>
        /// Polls until the device reports the access-point setting applied, a failure status
        /// arrives, or OID.CONNECTION_TRIES attempts are used.
        /// </summary>
        public bool IsAPConnectionSuccessful()
        {
            Log.Info("IsAPConnectionSuccessful() Method Called");

            ClearClientToolMailSlotResponse();

            DeviceResponseStatus.Clear();

            bool returnValue = false;
            IsExtractionDone = false;

            int waitConnectSec = 0;

            clientToolMailSlotResponseStr = "";

            // Each attempt includes a full reply wait, so there is no separate delay between
            // polls.
            while (waitConnectSec < OID.CONNECTION_TRIES)
            {
                // Clearing at the top of each attempt drops the previous reply, so a "-1" from one
                // poll is never read again in the next.
                ClearClientToolMailSlotResponse();

                RunMailslotClientGetter("GET", "WIFI_GET_AP", OID.CompleteAPSetConfiguration);
                if (!ClientMailSlotIsAvailable)
                {
                    Log.Info("IsAPConnectionSuccessful() Method >> Cannot proceed - Mail Slot Error");
                    return false;
                }

                // Do other tasks if it is made an asynchronous call
                Log.Info("IsAPConnectionSuccessful() Method >> Start Thread");
                Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
                t1.Start();

                while (t1.ThreadState == ThreadState.Unstarted) ;
                Thread.Sleep(1);
                t1.Join();

                Log.Info("IsAPConnectionSuccessful() Method >> End Thread");

                if (DeviceResponseStatus.Count > 0)
                {
                    Log.Info("IsAPConnectionSuccessful() Method >> Get Response");
                    Log.Debug("Status of Getting AP Connection STATUS: " + DeviceResponseStatus[0].Trim());

                    // A nonzero status stops polling with false. With status 0 the value decides:
                    // 0 means connected (true), -1 or empty means not yet (try again), anything
                    // else ends with false. DeviceResponseValue[0] exists whenever a status does,
                    // because ParseDeviceResponse adds both together.
                    if (!DeviceResponseStatus[0].Trim().Equals("0"))
                    {
                        ClearDeviceResponse();
                        returnValue = false;
                        break;
                    }
                    else if (!DeviceResponseValue[0].Trim().Equals(""))
                    {
                        Log.Debug("Getting AP Connection VALUE: " + DeviceResponseValue[0].Trim());

                        if (DeviceResponseValue[0].Trim().Equals("0"))
                        {
                            ClearDeviceResponse();
                            returnValue = true;
                            break;
                        }
                        else if (DeviceResponseValue[0].Trim().Equals("-1"))
                        {
                            waitConnectSec++;
                            continue;
                        }
                        else
                        {
                            returnValue = false;
                            ClearDeviceResponse();
                            break;
                        }
                    }
                    else
                    {
                        waitConnectSec++;
                        continue;
                    }
                }
                else
                {
                    Log.Info("IsAPConnectionSuccessful() Method >> No Response");
                    // A missing reply also counts as a try; if every try gets no reply the result
                    // stays false.
                    returnValue = false;
                    waitConnectSec++;
                }
            }

            Log.Info("IsAPConnectionSuccessful() Method END");

            return returnValue;
        }


        public bool IsSetAPTotal()
        {
            Log.Info("IsSetAPTotal() Method Called");

            ClearClientToolMailSlotResponse();

            DeviceResponseStatus.Clear();

            bool returnValue = false;
            IsExtractionDone = false;

            // Same pattern as IsSetAPSuccessful, but sends 1 to the access-point total OID; status
            // 0 means success.
            RunMailslotClientSetter("SET", "WIFI_SET_AP", OID.AccessPointsTotal, "1", false);
            if (!ClientMailSlotIsAvailable)
            {
                Log.Info("IsSetAPTotal() Method >> Cannot proceed - Mail Slot Error");
                return false;
            }

            // Do other tasks if it is made an asynchronous call
            Log.Info("IsSetAPTotal() Method >> Start Thread");
            Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
            t1.Start();

            while (t1.ThreadState == ThreadState.Unstarted) ;
            Thread.Sleep(1);
            t1.Join();

            Log.Info("IsSetAPTotal() Method >> End Thread");

            if (DeviceResponseStatus.Count > 0)
            {
                Log.Info("IsSetAPTotal() Method >> Get Response");
                Log.Debug("Status of Setting AP Total: " + DeviceResponseStatus[0].Trim());

                if (!DeviceResponseStatus[0].Trim().Equals("0"))
                {
                    return false;
                }
                else
                {
                    returnValue = true;
                }
            }
            else
            {
                Log.Info("IsSetAPTotal() Method >> No Response");
                returnValue = false;
            }

            Log.Info("IsSetAPTotal() Method END");

            return returnValue;
        }

        /// <summary>
        /// Polls the configuration-status OID until the value settles or OID.CONNECTION_TRIES
        /// attempts are used.
        /// </summary>
        public bool CheckConnectionStatus()
        {
            Log.Info("CheckConnectionStatus() Method Called");

            bool returnValue = false;
            int waitConnectSec = 0;

            // DeviceResponseStatus is not cleared before the loop here;
            // ClearClientToolMailSlotResponse at the top of each attempt does that.
            clientToolMailSlotResponseStr = "";

            while (waitConnectSec < OID.CONNECTION_TRIES)
            {
                ClearClientToolMailSlotResponse();

                RunMailslotClientGetter("GET", "WIFI_IS_CONNECTED", OID.CheckAPSetConfigurationStatus);
                if (!ClientMailSlotIsAvailable)
                {
                    Log.Info("CheckConnectionStatus() Method >> Cannot proceed - Mail Slot Error");
                    returnValue = false;
                    break;
                }

                // Do other tasks if it is made an asynchronous call
                Log.Info("CheckConnectionStatus() Method >> Start Thread");
                Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
                t1.Start();

                while (t1.ThreadState == ThreadState.Unstarted) ;
                Thread.Sleep(1);
                t1.Join();

                Log.Info("CheckConnectionStatus() Method >> End Thread");

                if (DeviceResponseStatus.Count > 0)
                {
                    Log.Debug("STATUS of Connection Status: " + DeviceResponseStatus[0].Trim());

                    // Status 2 ends polling with false before the value is looked at; other
                    // statuses fall through to the value checks.
                    if (DeviceResponseStatus[0].Trim().Equals("2"))
                    {
                        returnValue = false;
                        break;
                    }
                }

                if (DeviceResponseValue.Count > 0)
                {
                    Log.Info("CheckConnectionStatus() Method >> Get Response");
                    Log.Debug("AP Connection Status: " + DeviceResponseValue[0].Trim());

                    // Value rules: 2, or any non-empty value other than 0 and 1, gives true; 0
                    // gives false; 1 or an empty value means try again. Example: a value of 5
                    // returns true at once.
                    if (!string.IsNullOrEmpty(DeviceResponseValue[0].Trim()))
                    {
                        if (DeviceResponseValue[0].Trim().Equals("2"))
                        {
                            returnValue = true;
                            break;
                        }
                        else if (!DeviceResponseValue[0].Trim().Equals("0") && !DeviceResponseValue[0].Trim().Equals("1"))
                        {
                            returnValue = true;
                            break;
                        }
                        else if (DeviceResponseValue[0].Trim().Equals("0"))
                        {
                            returnValue = false;
                            break;
                        }
                        else
                        {
                            waitConnectSec++;
                            continue;
                        }
                    }
                    else
                    {
                        waitConnectSec++;
                        continue;
                    }
                }
                else
                {
                    // No reply counts as a try; when tries run out the result stays false.
                    Log.Info("CheckConnectionStatus() Method >> No Response");
                    waitConnectSec++;
                }
            }

            Log.Info("CheckConnectionStatus() Method END");

            return returnValue;
        }

        public bool IsWifiON()
        {
            Log.Info("IsWifiON() Method Called");

            // Clears first so an old reply cannot be taken for this one.
            ClearDeviceResponse();
            RunMailslotClientGetter("GET", "WIFI_IS_ON", OID.IsWiFiOn);
            if (!ClientMailSlotIsAvailable)
            {
                Log.Info("IsWifiON() Method >> Cannot proceed - Mail Slot Error");
                return false;
            }

            // Do other tasks if it is made an asynchronous call
            Log.Info("IsWifiON() Method >> Start Thread");
            Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
            t1.Start();

            while (t1.ThreadState == ThreadState.Unstarted) ;
            Thread.Sleep(1);
            t1.Join();

            Log.Info("IsWifiON() Method >> End Thread");

            if (DeviceResponseValue.Count > 0)
            {
                Log.Debug("Wi-Fi ON/OFF: " + DeviceResponseValue[0]);

                // The comparison is exact and untrimmed, but GetValueFromPJLResponse already
                // trims; only 3 counts as on, the same value TurnONWifi sends.
                if (!DeviceResponseValue[0].Equals("3"))
                {
                    Log.Info("IsWifiON() Method >> Wi-Fi is OFF");
                    ClearDeviceResponse();
                    return false;
                }
            }
            else
            {
                Log.Info("IsWifiON() Method >> No Response Received");
                ClearDeviceResponse();
                return false;
            }

            ClearDeviceResponse();

            Log.Info("IsWifiON() Method >> Wi-Fi is ON");
            return true;
        }

        public bool TurnONWifi()
        {
            Log.Info("TurnONWifi() Method Called");

            bool returnValue = false;

            // Sends 3, the value IsWifiON treats as on.
            RunMailslotClientSetter("SET", "WIFI_IS_ON", OID.TurnOnWiFi, "3", false);
            if (!ClientMailSlotIsAvailable)
            {
                // The send failure has already shown an error dialog and hidden the loading screen
                // inside RunMailslotClientSetter.
                Log.Info("TurnONWifi() Method Called");
                returnValue = false;
            }
            else
            {
                // Do other tasks if it is made an asynchronous call
                Thread t1 = new Thread(PopulateClientToolMailSlotResponse);
                t1.Start();

                while (t1.ThreadState == ThreadState.Unstarted) ;
                Thread.Sleep(1);
                t1.Join();

                // With no status reply the method returns false without a dialog; only a nonzero
                // status shows ERR_CANNOTTURNONWIFI, queued to the UI thread.
                if (DeviceResponseStatus.Count > 0)
                {
                    Log.Info("TurnONWifi() Method >> SET WIFI_IS_ON STATUS: " + DeviceResponseStatus[0] + "!");

                    Log.Debug("Switching Wi-Fi Status: " + DeviceResponseStatus[0].Trim());

                    if (!DeviceResponseStatus[0].Trim().Equals("0"))
                    {
                        returnValue = false;

                        System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() => MessageDialog.ShowError(HelperClasses.Properties.Resources.ERR_CANNOTTURNONWIFI)));
                    }
                    else
                    {
                        returnValue = true;
                    }
                }

                ClearDeviceResponse();
            }

            return returnValue;
        }

        /// <summary>
        /// Converts the raw access-point rows gathered by GET list replies into plain values and
        /// drops incomplete rows; run it after the rows are collected and before searching by bssid
        /// or ssid.
        /// </summary>
        public void ExtractValuesFromReturnedAPInfo()
        {
            Log.Info("ExtractValuesFromReturnedAPInfo() Method Called");

            if (garbageAP != null)
            {
                garbageAP.Clear();
            }

            // Each row must hold at least four messages, since columns 0 to 3 are read
            // unconditionally; each is replaced in place by its VALUE= text, and any further
            // messages in a row stay raw.
            for (int apListIdx = 0; apListIdx < AccessPointsListResponse.Count; apListIdx++)
            {
                for (int apListInfoIdx = 0; apListInfoIdx < 4; apListInfoIdx++)
                {
                    string extractValue = GetValueFromPJLResponse(AccessPointsListResponse[apListIdx][apListInfoIdx].Replace('"', ' ').Trim());

                    if (apListInfoIdx < 3)
                    {
                        Log.Debug("AccessPointsListResponse Row " + apListIdx + " Column " + apListInfoIdx + ": " + extractValue);
                    }
                    else
                    {
                        Log.Debug("AccessPointsListResponse Row " + apListIdx + " Column " + apListInfoIdx + ": " + extractValue + System.Environment.NewLine);
                    }

                    AccessPointsListResponse[apListIdx][apListInfoIdx] = extractValue;
                }
            }

            // Rows whose column 0 or column 1 is empty are removed; walking backwards keeps
            // RemoveAt from shifting rows not yet checked.
            for (int apListIdx = AccessPointsListResponse.Count - 1; apListIdx >= 0; apListIdx--)
            {
                if (string.IsNullOrEmpty(AccessPointsListResponse[apListIdx][0].Trim()) || string.IsNullOrEmpty(AccessPointsListResponse[apListIdx][1].Trim()))
                {
                    AccessPointsListResponse.RemoveAt(apListIdx);
                }
            }

            Log.Info("ExtractValuesFromReturnedAPInfo() Method END");
        }

        public int GetIndexOfSelectedAP(string bssid)
        {
            Log.Info("GetIndexOfSelectedAP() Method START");

            // Column 0 is compared exactly and case-sensitively with the bssid argument; the first
            // match wins and -1 means not found.
            for (int i = 0; i < AccessPointsListResponse.Count; i++)
            {
                if (bssid.Equals(AccessPointsListResponse[i][0].Trim()))
                {
                    return i;
                }
            }

            Log.Info("GetIndexOfSelectedAP() Method END");

            return -1;
        }

        public int GetIndexOfSelectedAPForManualSetup(string ssid)
        {
            Log.Info("GetIndexOfSelectedAPForManualSetup() Method START");

            // Same search on column 1 with the ssid argument; with duplicate names the lowest
            // index is returned.
            for (int i = 0; i < AccessPointsListResponse.Count; i++)
            {
                if (ssid.Equals(AccessPointsListResponse[i][1].Trim()))
                {
                    return i;
                }
            }

            Log.Info("GetIndexOfSelectedAPForManualSetup() Method END");

            return -1;
        }

        /// <summary>
        /// Resets strikes, both parsed lists, the collected list and the single reply string, but
        /// not isExtractionDone, which ClearDeviceResponse also resets. Neither method touches
        /// AccessPointsListResponse or deviceResponseForAPSet.
        /// </summary>
        public void ClearClientToolMailSlotResponse()
        {
            deviceResponseStrikes = 0;

            DeviceResponseValue.Clear();
            DeviceResponseStatus.Clear();
            // Locks the same list object the server thread locks while adding.
            lock (clientToolMailSlotResponse)
            {
                clientToolMailSlotResponse.Clear();
            }
            clientToolMailSlotResponseStr = "";
        }

        /// <summary>
        /// Empties all access-point rows; both index lookups then return -1.
        /// </summary>
        public void ClearAccessPointsList()
        {
            if (AccessPointsListResponse != null)
            {
                AccessPointsListResponse.Clear();
            }
        }

        public void ClearDeviceResponse()
        {
            // Called after each request to leave the shared state empty; the null checks cover
            // lists replaced through the public setters.
            isExtractionDone = false;
            deviceResponseStrikes = 0;
            clientToolMailSlotResponseStr = "";

            if (ClientToolMailSlotResponse != null)
            {
                lock (ClientToolMailSlotResponse)
                {
                    ClientToolMailSlotResponse.Clear();
                }
            }

            if (DeviceResponseStatus != null)
            {
                DeviceResponseStatus.Clear();
            }

            if (DeviceResponseValue != null)
            {
                DeviceResponseValue.Clear();
            }

            Log.Info("ClearDeviceResponse() Method Called >> End");
        }

        /**
        Retrieve String Between Two Strings
        Pass three parameters:
        1. The source string
        2. The start string
        3. The end string
        **/
        private string RetrieveValue(string strSource, string strStart, string strEnd)
        {
            strSource.TrimEnd('\r', '\n');

            // Both markers are looked for anywhere in the string; the result runs from just after
            // the first strStart up to the next strEnd after it. Example: ("A STATUS=0 TYPE=B",
            // "STATUS=", "TYPE") gives "0 ". When a marker is missing the sentinel "none" is
            // returned.
            if (strSource.Contains(strStart) && strSource.Contains(strEnd))
            {
                int Start = strSource.IndexOf(strStart, 0) + strStart.Length;
                int End = strSource.IndexOf(strEnd, Start);
                return strSource.Substring(Start, End - Start);
            }
            else
            {
                return "none";
            }
        }

        private bool HasOneTimeResponse(string respo)
        {
            // Looks at the text between OBJ and STATUS and uses substring matching, so the segment
            // counts when it contains any of the seven OIDs. Missing markers give the sentinel
            // none, which is checked like any other segment. The method also writes
            // IsOneTimeResponseProcess, the flag the wait loop reads.
            if (RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.WPSPin) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.IsWiFiOn) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.AccessPointsTotal) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.CompleteAPSetConfiguration) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.CheckAPSetConfigurationStatus) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.DeviceIPAddress) ||
                RetrieveValue(respo, "OBJ", "STATUS").Contains(OID.ModelName))
            {
                IsOneTimeResponseProcess = true;
            }
            else
            {
                IsOneTimeResponseProcess = false;
            }

            return IsOneTimeResponseProcess;
        }

        private int GetParameterNumber(string str, string oid)
        {
            // Reads the text after the OID and a dot up to the next double quote and parses it.
            // Example: for text containing X.5" with oid X the result is 5. An empty segment gives
            // -1; the sentinel none or other non-numeric text makes Int16.Parse throw
            // FormatException.
            string retval = RetrieveValue(str, oid + ".", "\"");

            if (!String.IsNullOrEmpty(retval))
            {
                return Int16.Parse(retval);
            }
            else
            {
                return -1;
            }
        }

        private string GetValueFromPJLResponse(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                // Takes everything after the first VALUE=, turns quotes into spaces and trims. If
                // VALUE= is absent, IndexOf returns -1 and the substring starts at index 5.
                string value = str.Substring(str.IndexOf("VALUE=") + "VALUE=".Length);
                value = value.Replace('"', ' ').Trim();
                return value;
            }

            return "";
        }

        private string GetStatusFromSetPJLResponse(string str)
        {
            if (!String.IsNullOrEmpty(str))
            {
                // Returns everything after STATUS=, trailing text included, so callers trim before
                // comparing. If STATUS= is absent the substring starts at index 6.
                return str.Substring(str.IndexOf("STATUS=") + "STATUS=".Length);
            }

            return "";
        }

        public string ConvertFromHexToString(string hex)
        {
            // If there are '-' chars in hex remove them
            hex = hex.Replace("-", "");

            // The length is halved with integer division, so an odd final digit is dropped: "414"
            // decodes to "A".
            byte[] hexBytes = new byte[hex.Length / 2]; // to store the converted hexadecimal
            for (int i = 0; i < hexBytes.Length; i++)
            {
                // Get the hex from the original string, pass to convert function, with from base 16 (hexadecimal)
                hexBytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }

            // convert newly created hexadecimal value into an ASCII only encoded string.
            return System.Text.Encoding.ASCII.GetString(hexBytes);
        }

        public string GetActualPrinterName()
        {
            string printerName = ApplicationData.DeviceName;

            // Everything from the first GX onward is removed, then a fixed word is replaced with a
            // space and the result trimmed. Example: "ABC GX100" becomes "ABC". DeviceName must
            // contain GX, since IndexOf returns -1 otherwise and Remove throws
            // ArgumentOutOfRangeException.
            int gxIndex = printerName.IndexOf("GX");
            printerName = printerName.Remove(gxIndex, printerName.Length - gxIndex).Trim();
            printerName = printerName.Replace("Jalrovik", " ").Trim();

            return printerName;
        }

        public void SetLoadingMessage(int mode)
        {
            // The case labels require OID.SEARCHING, OID.PLEASE_WAIT and OID.CONNECTING to be
            // constants; CONNECTING and any unknown mode share the default message.
            switch (mode)
            {
                case OID.SEARCHING:
                    LoadingMessage = HelperClasses.Properties.Resources.LoadingMessage_Searching;
                    break;
                case OID.PLEASE_WAIT:
                    LoadingMessage = HelperClasses.Properties.Resources.LoadingMessage_PleaseWait;
                    break;
                case OID.CONNECTING:
                default:
                    LoadingMessage = HelperClasses.Properties.Resources.LoadingMessage;
                    break;
            }
        }

        private bool IsGarbageOIDS(string msg)
        {
            // A message containing any of these six OID strings is treated as noise;
            // RunMailslotServer applies this check only to messages that are not one-time replies.
            if (msg.Contains(OID.UN_CT_OID_1) ||
                msg.Contains(OID.UN_CT_OID_2) ||
                msg.Contains(OID.UN_CT_OID_3) ||
                msg.Contains(OID.UN_CT_OID_4) ||
                msg.Contains(OID.UN_CT_OID_5) ||
                msg.Contains(OID.UN_CT_OID_6)
                )
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private void ShowWPSCancelSteps(string device)
        {
            if (device.Contains("PA2000"))
            {
            }
            else if (device.Contains("MA2000"))
            {
            }
        }
        #endregion
        #endregion
        #endregion
    }
}
