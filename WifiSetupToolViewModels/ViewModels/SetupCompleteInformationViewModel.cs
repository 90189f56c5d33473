using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using WifiSetupToolViewModels.ViewModelHelpers;
using System.Linq;
using SnmpSharpNet;
using System.Management;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// Last page of the wizard. In USB mode, Finish can create a Standard TCP/IP port for the
    /// device's address, register the scanner, and point the Windows printer at the new port. The
    /// application exits once all chosen steps succeed.
    /// </summary>
    public class SetupCompleteInformationViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }
        private List<int> ipList = new List<int>();
        private LoggerService Log;
        private string deviceIPAddress;
        private bool isChangePortReady;
        private bool isScanWithWiFiReady;
        private bool canSNMPWalk;
        private bool errorPopupTriggered;
        private int optionError;
        private IPAddressUtility ipAddressUtility;

        /// <summary>
        /// Wraps the winspool port monitor calls that add a raw TCP/IP port.
        /// </summary>
        public static class AddNewTCPIPPort
        {
            /// <summary>
            /// Represents data structure of a port
            /// <para>Intended to be marshalled as a unmanaged pointer</para>
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
            public struct PortData
            {
                /// <summary>
                /// Port name
                /// <para>Example: <c>IP_172.17.58.36</c></para>
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AddNewTCPIPPort.MAX_PORTNAME_LEN)]
                public string sztPortName;

                /// <summary>
                /// Version used to initialize structure
                /// <para>
                /// <strong>Value must be one of the following:</strong>
                /// <list type="bullet">
                /// <item>1 — device type is socket</item>
                /// <item>2 — device type is a hostname in <see cref="sztHostAddress"/></item>
                /// </list>
                /// </para>
                /// </summary>
                public uint dwVersion;

                /// <summary>
                /// Internet protocol used for printing
                /// <para>
                /// <strong>Value must be one of the following:</strong>
                /// <list type="bullet">
                /// <item>1 — IETF TCPIP_PROTOCOL_RAWTCP_TYPE, also known as raw or port 9100</item>
                /// <item>2 — IETF TCPIP_PROTOCOL_LPR_TYPE</item>
                /// </list>
                /// </para>
                /// </summary>
                public uint dwProtocol;

                /// <summary>
                /// Size (in bytes) of the structure
                /// <para>That is <c>sizeof(PortData)</c></para>
                /// </summary>
                public uint cbSize;

                /// <summary>
                /// Reserved
                /// <para>Equals <c>0</c> (zero)</para>
                /// </summary>
                public uint dwReserved;

                /// <summary>
                /// Name of the host. Used if <see cref="dwVersion"/> is set to <c>2</c>.
                /// <para>Example: <c>client1-ws_m0001</c> (last part is each PC name)</para>
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AddNewTCPIPPort.MAX_NETWORKNAME_LEN)]
                public string sztHostAddress;

                /// <summary>
                /// A password to protect access to this device
                /// <para>Usually set to <c>public</c></para>
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AddNewTCPIPPort.MAX_SNMP_COMMUNITY_STR_LEN)]
                public string sztSNMPCommunity;

                /// <summary>
                /// Double spool (LPR only)
                /// <para><c>0</c> — No</para>
                /// <para><c>1</c> — Yes</para>
                /// </summary>
                public uint dwDoubleSpool;

                /// <summary>
                /// Usually contains <c>lp</c> string. Ignored if <see cref="dwProtocol"/>
                /// is equal to <c>1</c>.
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AddNewTCPIPPort.MAX_QUEUENAME_LEN)]
                public string sztQueue;

                /// <summary>
                /// String representation of IP address v4 (for instance, <c>172.17.58.36</c>)
                /// </summary>
                [MarshalAs(UnmanagedType.ByValTStr, SizeConst = AddNewTCPIPPort.MAX_IPADDR_STR_LEN)]
                public string sztIPAddress;

                /// <summary>
                /// Reserved
                /// </summary>
                [MarshalAs(UnmanagedType.ByValArray, SizeConst = AddNewTCPIPPort.RESERVED_BYTE_ARRAY_SIZE)]
                public byte[] Reserved;

                /// <summary>
                /// Printers's Port Number
                /// <para>Usually, <c>9100</c>, unless other port number is set explicitly in printer's configuration</para>
                /// </summary>
                public uint dwPortNumber;

                /// <summary>
                /// Printer uses SNMP
                /// <para><c>0</c> — No</para>
                /// <para><c>1</c> — Yes</para>
                /// </summary>
                public uint dwSNMPEnabled;

                /// <summary>
                /// SNMP device index used when <see cref="dwSNMPEnabled"/> is <c>1</c>
                /// </summary>
                public uint dwSNMPDevIndex;
            }

            #region Constants

            /// <summary>
            /// Maximum size for a port name including string terminator.
            /// </summary>
            public const int MAX_PORTNAME_LEN = 64;

            /// <summary>
            /// Maximum size of a network name including string terminator.
            /// </summary>
            public const int MAX_NETWORKNAME_LEN = 49;

            /// <summary>
            /// Maximum size of a SNMP community string including string terminator.
            /// </summary>
            public const int MAX_SNMP_COMMUNITY_STR_LEN = 33;

            /// <summary>
            /// Maximum size of a line printer daemon name, including the terminating null character.
            /// </summary>
            public const int MAX_QUEUENAME_LEN = MAX_SNMP_COMMUNITY_STR_LEN;

            /// <summary>
            /// Maximum size of the string representation of the IPv4 address
            /// </summary>
            public const int MAX_IPADDR_STR_LEN = 16;

            /// <summary>
            /// Size of the reserved byte array (structure member)
            /// </summary>
            public const int RESERVED_BYTE_ARRAY_SIZE = 540;

            #endregion Constants

            #region P/Invokes

            /// <summary>
            /// Set of printer permissions
            /// </summary>
            public enum PrinterAccess
            {
                /// <summary>
                /// Server Access Administrator
                /// </summary>
                ServerAdmin = 0x01,

                /// <summary>
                /// Server Enumeration Access
                /// </summary>
                ServerEnum = 0x02,

                /// <summary>
                /// Printer Administrator
                /// </summary>
                PrinterAdmin = 0x04,

                /// <summary>
                /// Printer Access
                /// </summary>
                PrinterUse = 0x08,

                /// <summary>
                /// Job Administrator
                /// </summary>
                JobAdmin = 0x10,

                /// <summary>
                /// Job Access
                /// </summary>
                JobRead = 0x20,

                /// <summary>
                /// Minimum permission mask
                /// </summary>
                StandardRightsRequired = 0xF0000,

                /// <summary>
                /// Full printer access
                /// </summary>
                PrinterAllAccess = StandardRightsRequired | PrinterAdmin | PrinterUse,
            }

            /// <summary>
            /// System provided printer handle
            /// </summary>
            public struct PrinterDefaults
            {
                /// <summary>
                /// Text string that specify data type that the printer uses for every print operation, specifying NULL selects the default data type specified by the print provider
                /// </summary>
                public IntPtr pDataType;

                /// <summary>
                /// Device Mode
                /// </summary>
                public IntPtr pDevMode;

                /// <summary>
                /// Permissions to obtain
                /// </summary>
                public PrinterAccess DesiredAccess;
            }

            /// <summary>
            /// Closes the specified printer object.
            /// </summary>
            [DllImport("winspool.drv", EntryPoint = "ClosePrinter")]
            private static extern int ClosePrinter(IntPtr hPrinter);

            /// <summary>
            /// The OpenPrinter function retrieves a handle to a printer, port monitor,
            /// printer driver, or print server, or to a print job, and is supported on all
            /// platforms. To perform port-specific or monitor-specific operations, use the
            /// handle obtained by this call with the XcvData function.
            /// </summary>
            [DllImport("winspool.drv", EntryPoint = "OpenPrinter", SetLastError = true)]
            public static extern int OpenPrinter(string printerName, out IntPtr phPrinter, ref PrinterDefaults printerDefaults);

            /// <summary>
            /// <para>The XcvData function is used by an administrator for a print server
            /// to perform an operation on an XcvPort. The function sends an encoded
            /// control code to the associated port monitor and allows the monitor to
            /// execute port-specific or monitor-specific operations.</para>
            /// <para>A handle to an XcvPort can be obtained by callling OpenPrinter </para>
            /// </summary>
            [DllImport("winspool.drv", EntryPoint = "XcvDataW", SetLastError = true,
                 CharSet = CharSet.Unicode, ExactSpelling = true,
                 CallingConvention = CallingConvention.StdCall)]
            public static extern int XcvDataW(IntPtr hXcv, string pszDataName, IntPtr pInputData, uint cbInputData, out IntPtr pOutputData, uint cbOutputData, out uint pcbOutputNeeded, out uint pdwStatus);

            #endregion P/Invokes

            /// <summary>
            /// Last status from OpenPrinter or XcvData. It is static and shared, and callers read
            /// it after AddTCPIPPort returns.
            /// </summary>
            public static uint status;
            /// <summary>
            /// Adds a standard TCP/IP port using the specified IP address
            /// </summary>
            /// <param name="portName">IP adddress</param>
            /// <returns><c>0</c> if successfully added, otherwise Windows API Error Code</returns>
            public static int AddTCPIPPort(string portName)
            {
                IntPtr hModPort;
                // Server administrator access is requested for the port monitor handle.
                var defaults = new PrinterDefaults { DesiredAccess = AddNewTCPIPPort.PrinterAccess.ServerAdmin };
                // The leading comma and the XcvMonitor prefix open the named port monitor rather
                // than a printer.
                var openResult = OpenPrinter(",XcvMonitor Standard TCP/IP Port", out hModPort, ref defaults);
                Console.WriteLine("n: " + openResult);
                // OpenPrinter returns 0 on failure. The last error is read at once, before another
                // call can replace it.
                if (openResult == 0)
                    return (int)(status = (uint)Marshal.GetLastWin32Error());
                var portData = new PortData
                {
                    dwVersion = 1,
                    dwProtocol = 1,
                    dwPortNumber = 9100,
                    dwReserved = 0,
                    sztPortName = portName,
                    sztIPAddress = portName,
                    sztSNMPCommunity = "public",
                    dwSNMPEnabled = 1,
                    dwSNMPDevIndex = 1,
                    sztHostAddress = portName
                };
                // cbSize must equal the marshalled size of the structure. It is set before the
                // copy so the unmanaged buffer carries it.
                var size = (uint)Marshal.SizeOf(portData);
                portData.cbSize = size;
                var pData = Marshal.AllocHGlobal((int)size);
                Marshal.StructureToPtr(portData, pData, true);
                try
                {
                    // XcvData returns 0 when the call itself fails, and then the Win32 error
                    // replaces the monitor status. Otherwise status holds the monitor's result,
                    // where 0 means added.
                    if (XcvDataW(hModPort, "AddPort", pData, size, out IntPtr outputData, 0, out uint outputNeeded, out status) == 0)
                        status = (uint)Marshal.GetLastWin32Error();
                    Console.WriteLine("Result: " + status);
                }
                catch(Exception ex)
                {
                    Console.WriteLine(ex.Message);
                }
                finally
                {
                    // Runs even if XcvData throws. The handle is always valid here because a
                    // failed open returned earlier.
                    ClosePrinter(hModPort);
                    Marshal.FreeHGlobal(pData);
                }

                return (int)status;
            }

        }
        private bool IsSNMPWalkSuccess(string ipAddress)
        {
            // Same community string that AddTCPIPPort writes into the port.
            string community = "public";

            SimpleSnmp snmp = new SimpleSnmp(ipAddress, community);

            try
            {
                // A single SNMPv1 Get for the model name and device IP. A null result counts as
                // failure.
                var result = snmp.Get(SnmpVersion.Ver1, new[] { OID.ModelName, OID.DeviceIPAddress });
                if (result == null)
                {
                    Log.Error("SNMP WALK FAILED");
                    canSNMPWalk = false;
                    return false;
                }

                canSNMPWalk = true;
                Log.Debug("SNMP WALK SUCCESS");
                return true;
            }
            catch (Exception e)
            {
                Log.Error(string.Format("Request failed with exception: {0}", e.Message));
                canSNMPWalk = false;
                return false;
            }
        }

        /// <summary>
        /// Changes the Windows printer's port through WMI Win32_Printer. Backslashes and single
        /// quotes are escaped for the WQL string literal, so Bob's\Printer becomes Bob\'s\\Printer.
        /// Every printer with that name is updated; none matching does nothing. WMI errors
        /// propagate to the caller.
        /// </summary>
        private void SetPrinterPort(string printerName, string portName)
        {
            ManagementScope scope = new ManagementScope(ManagementPath.DefaultPath);
            scope.Connect();
            SelectQuery query = new SelectQuery();
            query.QueryString = "SELECT * FROM Win32_Printer WHERE Name = '" + printerName.Replace("\\", "\\\\").Replace("'", "\\'") + "'";

            var searcher = new ManagementObjectSearcher(scope, query);
            ManagementObjectCollection queryCollection = searcher.Get();

            foreach (ManagementObject mo in queryCollection)
            {
                PutOptions op = new PutOptions();
                // UpdateOnly makes Put change the existing printer without creating a new
                // instance.
                op.Type = PutType.UpdateOnly;
                mo.Properties["PortName"].Value = portName;
                mo.Put(op);
            }
        }

        private bool ScanWithWiFi()
        {
            bool isSuccess = true;
            ProcessStartInfo startInfo = new ProcessStartInfo();
            startInfo.CreateNoWindow = false;
            startInfo.UseShellExecute = false;
            startInfo.FileName = @"C:\Windows\TWAIN_32\KMTWAIN\CreateSourceN.exe";
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;
            startInfo.Arguments = " "+"\""+(mainVM.ApplicationData.ModelName ?? "").Replace("\"", "") + "\"" + " " + deviceIPAddress;

            try
            {
                // Start the process with the info we specified.
                // Call WaitForExit and then the using statement will close.
                using (Process exeProcess = Process.Start(startInfo))
                {
                    // Blocks this worker thread, not the UI thread, until the tool exits.
                    exeProcess.WaitForExit();
                }
            }

            catch (Exception ex)
            {
                isSuccess = false;
                Log.Error(ex.Message);
            }

            return isSuccess;
        }

        /// <summary>
        /// True only when both the directory and the executable exist.
        /// </summary>
        private bool IsTWAINInstalled()
        {
            var dirPath = @"C:\Windows\TWAIN_32\KMTWAIN\";
            var filePath = @"C:\Windows\TWAIN_32\KMTWAIN\CreateSourceN.exe";
            bool isDirExist = Directory.Exists(dirPath);
            bool isFileExist = File.Exists(filePath);

            if(isDirExist)
            {
                if (isFileExist)
                {
                    return true;
                }
            }

            return false;
        }

        private bool isPWFChecked;
        private bool isSWFChecked;
        private bool isMFP;
        public string Name {
            get {
                return "Completed Dialog";
            }
        }

        public void Reinitialize() { }
        public ICommand FinishCommand {
            get {
                return new RelayCommand((o) => {
                    ExecuteSelectedOptions(o);
                });
            }
        }

        public bool IsPWFChecked {
            get {
                return isPWFChecked;
            }
            set {
                isPWFChecked = value;
                OnPropertyChanged("IsPWFChecked");
            }
        }

        public bool IsSWFChecked {
            get {
                return isSWFChecked;
            }
            set {
                isSWFChecked = value;
                OnPropertyChanged("IsSWFChecked");
            }
        }

        public bool IsMFP {
            get {
                return isMFP;
            }
            set {
                isMFP = value;
                OnPropertyChanged("IsMFP");
            }
        }

        private Brush _foregroundColor;
        public Brush FGColor {
            get {
                return _foregroundColor;
            }
            set
            {
                _foregroundColor = value;
                OnPropertyChanged("FGColor");
            }
        }
        /// <summary>
        /// Network mode only closes the window. USB mode runs the chosen steps on a background STA
        /// thread, and the parameter must be the Window.
        /// </summary>
        private void ExecuteSelectedOptions(object o)
        {
            Log.Info("ExecuteSelectedOptions() Method Called");
            //For a network connection, just close the window...
            if(mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.NETWORK)
            {
                ((Window)o).Close();
                return;
            }



            mainVM.SetLoadingMessage(OID.PLEASE_WAIT);
            mainVM.ShowLoadingScreen();
            // Flags and the error counter are reset on every Finish click so an earlier attempt
            // does not count.
            InitializeValues();
            string hexIPAddress = "";

            Thread thread = new Thread(() =>
            {
                ipAddressUtility = new IPAddressUtility(mainVM);
                hexIPAddress = ipAddressUtility.GetIPAddressInString();

                Log.Debug("IPAddress String: " + hexIPAddress);
                // Only a non-empty 8-character string that the utility accepts yields a device
                // address.
                if (!string.IsNullOrEmpty(hexIPAddress) && hexIPAddress.Length == 8 && ipAddressUtility.IsIPAddressValidChecking(hexIPAddress))
                {
                    deviceIPAddress = ipAddressUtility.DeviceIPAddress;
                }
                else
                {
                    // InitializeValues left this false, so here it becomes true and stops the
                    // branch below from showing the same error twice.
                    errorPopupTriggered = !errorPopupTriggered;
                    mainVM.HideLoadingScreen();
                    optionError++;
                    Log.Error("No IP Address found");
                    // The popup appears only when the client mail slot is available.
                    if (mainVM.ClientMailSlotIsAvailable)
                        Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            MessageDialog.ShowError(Resources.ERR_NOIPFOUND);
                        }));
                }

                if (ipAddressUtility.IsIPAddressValid && !deviceIPAddress.Equals("0.0.0.0"))
                {
                    #region NewPort
                    if (IsPWFChecked)
                    {
                        // Error 183 means the port already exists, which counts as success.
                        if (AddNewTCPIPPort.AddTCPIPPort(deviceIPAddress) == 0 || AddNewTCPIPPort.status == 183)
                        {
                            isChangePortReady = true;
                        }
                        else
                        {

                            optionError++;
                            mainVM.HideLoadingScreen();
                            Log.Error("Windows Error #: " + AddNewTCPIPPort.status);
                            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                MessageDialog.ShowError(Resources.ERR_CHANGEPORT);
                            }));
                        }
                    }
                    #endregion NewPort

                    #region ScanWithWiFi
                    // When scanning is not chosen the step counts as done, so the port change is
                    // not held back.
                    if (IsSWFChecked)
                    {
                        if (!ScanWithWiFi())
                        {
                            optionError++;
                            mainVM.HideLoadingScreen();
                            Log.Error("TWAIN is not installed");
                            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                MessageDialog.ShowError(Resources.ERR_TWAINDRIVERNOTFOUND);
                            }));
                        }
                        else
                        {
                            isScanWithWiFiReady = true;
                        }
                    }
                    else
                    {
                        isScanWithWiFiReady = true;
                    }
                    #endregion ScanWithWiFi
                    // The printer is repointed only when the new port exists and scanner setup
                    // succeeded. Without the port option, isChangePortReady stays false and the
                    // port is never changed.
                    if (isChangePortReady && isScanWithWiFiReady)
                    {
                        try
                        {
                            // DeviceName is the Windows printer whose port is replaced by the
                            // device's IP port.
                            SetPrinterPort(mainVM.ApplicationData.DeviceName, deviceIPAddress);
                        }
                        catch (Exception ex)
                        {
                            optionError++;
                            mainVM.HideLoadingScreen();
                            Log.Error(ex.Message);
                            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                            {
                                MessageDialog.ShowError(Resources.ERR_CHANGEPORT);
                            }));
                        }
                    }
                    
                }
                else
                {
                    mainVM.HideLoadingScreen();
                    optionError++;
                    if (!errorPopupTriggered)
                    {
                        Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
                        {
                            MessageDialog.ShowError(Resources.ERR_NOIPFOUND);
                        }));
                    }
                }
                // Hidden on every path, including success.
                mainVM.HideLoadingScreen();
                Log.Info("ExecuteSelectedOptions() Method END");
                // The whole process exits only when no step failed. Otherwise the page stays open
                // so the user can retry.
                if(optionError == 0)
                {
                    Log.Info("############# Shutting down Wi-Fi Setup Tool #############");
                    Environment.Exit(Environment.ExitCode);
                }
                // Pumps and then ends this thread's dispatcher, so the thread can exit.
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
                System.Windows.Threading.Dispatcher.Run();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        private void ToggleScanCheckBox()
        {
            if (mainVM.ApplicationData.ApplicationMode != ApplicationData.Connection.NETWORK)
            {
                // Scanning is offered only when TWAIN is installed and the model name has no "P";
                // otherwise the option is unchecked and greyed.
                if ((!string.IsNullOrEmpty(mainVM.ApplicationData.ModelName) && mainVM.ApplicationData.ModelName.Contains("P")) || !IsTWAINInstalled())
                {
                    IsMFP = false;
                    IsSWFChecked = false;
                    _foregroundColor = Brushes.Gray;
                }
                else
                {
                    IsMFP = true;
                    _foregroundColor = Brushes.Black;
                }
            }
        }

        public Visibility IsUSBMode {
            get {
                if(mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.USB)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }

        private void InitializeValues()
        {
            isChangePortReady = false;
            isScanWithWiFiReady = false;
            canSNMPWalk = false;
            errorPopupTriggered = false;
            optionError = 0;
            deviceIPAddress = "";
        }

        /// <summary>
        /// Marks setup as finished. In USB mode both options start checked, and the model name is
        /// fetched through PJL first when missing, because ToggleScanCheckBox reads it.
        /// </summary>
        public SetupCompleteInformationViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            Log = new LoggerService(typeof(SetupCompleteInformationViewModel));
            this.mainVM = mainVM;
            this.mainVM.SetupFinished = true;
            if (mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.USB)
            {
                IsSWFChecked = true;
                IsPWFChecked = true;
                if (string.IsNullOrEmpty(mainVM.ApplicationData.ModelName))
                {
                    mainVM.ClearDeviceResponse();
                    mainVM.GetModelNameThroughPJL();
                }
                ToggleScanCheckBox();
            }
        }
    }
}
