/*
 * Reads a device's print and scan counters and shows them in a fixed dialog, with buttons to
 * refresh, export the counters to a file, or send that file. The startup arguments choose the
 * language, the device and either a USB or a network controller. Slow device work runs inside a
 * modal WaitingForm that is given one of the worker methods, and those workers report back only
 * through shared fields such as isOnline, deviceStatus, printCount, scanCount, deviceCounters,
 * fileName, exportError and sendError. The constructor runs in a fixed order: logging, font,
 * controls, culture and controllers, a .NET check, a first counter read, then a scheduled sender.
 */
using Jalrovik.CoreServices.Common;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.Device.Controller.DeviceController;
using Jalrovik.CounterFileSending;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.Scheduler;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Controller;
using Jalrovik.CounterTool.Gui;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Microsoft.Win32;
using System.Net;

namespace Jalrovik.CounterTool
{
    public partial class CounterMainForm : Form
    {
        // We added static values here to keep our old messages support. 
        // The namespaces from CoreServices are updated, hence the string values from our error.dll can't be retrieved.
        public static ResourceManager resmgr;
        /// <summary>
        /// Created only in USB mode. Every device call checks ConnectionMode to choose between this
        /// field and networkDeviceController.
        /// </summary>
        private USBDeviceController deviceController;
        /// <summary>
        /// Created only in network (NIC) mode. USB mode uses deviceController instead.
        /// </summary>
        private NetworkDeviceController networkDeviceController;
        /// <summary>
        /// Row titles for the counter list. PrepareCounterView rebuilds it, and entry i always
        /// pairs with entry i of deviceCounters.
        /// </summary>
        private readonly List<string> rowHeaders = new List<string>();
        /// <summary>
        /// Holds the localized status text returned by the controller. It is tested by comparing it
        /// with resource strings such as status_offline, status_ready and status_processing.
        /// </summary>
        private string deviceStatus = string.Empty;
        /// <summary>
        /// Counter values as text, in row order: the print count, then the scan count for models
        /// that are not printer-only. ExportController.StartExport receives this list, so an export
        /// writes whatever the last PrepareCounterView built.
        /// </summary>
        private List<string> deviceCounters = new List<string>();
        // This variable is used to check if there was ever a successful connection to the machine
        private bool isOnline;
        /// <summary>
        /// Set once at startup from DataController.CheckFileSettingsExist. Only the warning icon
        /// reads it; later checks use picBox_warning.Visible.
        /// </summary>
        private bool settingsConfigured;
        /// <summary>
        /// Filled by GetDeviceCounters. scanCount changes only when the device returns non-empty
        /// scan text, so otherwise the previous value stays.
        /// </summary>
        private int printCount, scanCount;
        public static string DISCOVERY_NEW_DEVICE_EVENT = "NEW_DEVICE_EVENT";

        /// <summary>
        /// Written by ManualSendFileToServer while it runs inside the waiting form. btn_send_Click
        /// reads it after the dialog closes.
        /// </summary>
        private bool sendError;
        /// <summary>
        /// Created in SetControlStrings with its localized header. PrepareCounterView adds it back
        /// after clearing the groups, so SetControlStrings must run before the first
        /// PrepareCounterView.
        /// </summary>
        private ListViewGroup lvGroup;
        /// <summary>
        /// Becomes true only when StartExport throws. Both export methods reset it to false on
        /// entry.
        /// </summary>
        private bool exportError;
        /// <summary>
        /// The value returned by the last StartExport. ManualSendFileToServer passes it to
        /// SendFileController.ManualSending.
        /// </summary>
        private string fileName;

        /// <summary>
        /// A static logger, so the static helpers InstallFont, IsHostname and
        /// ConvertHostNametoIPAddress can use it. It writes through whatever configuration InitLog
        /// loaded.
        /// </summary>
        internal static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

        /// <summary>
        /// args are passed to InitializeMainForm. Their layout is described there.
        /// </summary>
        public CounterMainForm(string[] args)
        {
            // Loads the log4net configuration before anything else logs.
            InitLog();

            logger.Info("############# Counter Monitor START #############");

            // Registers the bundled font with GDI before InitializeComponent creates the controls.
            InstallFont();
            InitializeComponent();
            EnableSysTrayRestoreMenu();
            // While the window is visible the tray icon stays hidden. This call also attaches the
            // tray's context menu.
            HideSystemIcon();

            // Shows "v" plus the assembly's product version in the link label.
            linkLabel_version.Text = GetVersion(); // Get version stuff here...
            // Must be set before InitializeMainForm, because SetControlStrings and every message
            // box read resmgr.
            resmgr = CommonStringResourceManager.StringResourceManager; // Use our string resource file [en-gb equal to counter.en...}

            // Sets the UI culture, creates the device controller and applies localized control
            // texts.
            InitializeMainForm(args);
            // Runs after the culture is set, so its error box uses the chosen language.
            CheckDotNet(); // Closes the app if .Net version is lower than 4.8
            lbl_ConnectedTo.Text = resmgr.GetString("label_connected_to");
            lbl_status.Text = resmgr.GetString("label_status");

            // Method that retrieves the device status and the Counter Values
            StartRetrieveAllCounters();
            // At this point isOnline holds what RetrieveAllCounters left behind: false if the
            // status read offline or the counters could not be read.
            if (isOnline == true)
            {
                // The serial number is only requested once the counters were read.
                // PrepareCounterView then fills the list from printCount and scanCount.
                GetSerialNumber();
                PrepareCounterView();
            }
            else
            {
                // Offline: EnableButtons disables export and send and leaves the list empty.
                EnableButtons();
            }

            // The status and model labels are set even when offline, so the offline status text is
            // shown.
            SetDeviceInfo();
            // A missing settings file shows the warning icon. That makes btn_send_Click offer the
            // settings dialog instead of sending.
            settingsConfigured = DataController.CheckFileSettingsExist(); // Check if there's a settings file
            UpdateSettingsWarning(settingsConfigured);

            // Wait for 2sec before startting scheduler. 
            // For performance upgrade. If the system access counter monitor while it is still exporting, it will cause a system error.
            // Sample, during maint mode, 2secs is ok, but during normal mode, sometimes it needs more than 2secs to export.
            Thread.Sleep(2000);

            // The scheduled sender starts only after the first counter read and the two-second
            // pause.
            StartScheduler();
        }

        /// <summary>
        /// Argument layout: args[0] is the culture name, args[1] the device name and args[2] the
        /// driver name, which means USB mode. With more than three arguments the mode is network:
        /// args[2] is read as a port name and args[3] becomes the driver name. When any arguments
        /// are given there must be at least three, because args[1] and args[2] are read without a
        /// length check.
        /// </summary>
        private void InitializeMainForm(string[] args)
        {
            logger.Debug("CounterMainForm: InitializeMainForm()");
            // With no arguments nothing in ApplicationData is assigned here, and the rest of the
            // method uses whatever values it already holds.
            if (args.Length > 0)
             {
                 ApplicationData.CultureLanguage = args[0];
                 ApplicationData.DeviceName = args[1];
                 ApplicationData.DriverName = args[2];
                 ApplicationData.ConnectionMode = ApplicationData.Connection.USB;

                 // A fourth argument switches the mode to network, overriding the USB default set
                 // just above.
                 if (args.Length > 3)
                 {
                     ApplicationData.ConnectionMode = ApplicationData.Connection.NIC;

                     //LocalPort_127.0.0.0_1 need to return 127.0.0.0
                     //hostname_localport_1 need to return hostname
                     string portname = args[2];
                     // Cuts the text after the last underscore. For example, "myprinter_1" becomes
                     // "myprinter", and a name with two underscores keeps everything before the
                     // second one.
                     if (portname.Contains("_"))
                     {
                         // We compared it to the value of LastIndexOf("_"), if it will return -1, we assigned 0. 
                         // This happned when we use hostname and bash : "bash shared_hostname"
                         portname = portname.Substring(0,portname.LastIndexOf("_") < 0 ? 0 : portname.LastIndexOf("_"));

                        logger.Debug("CounterMainForm: Extracted base ip address from port name - > " + portname);
                    }


                    // Only a DNS-style name is resolved. Text that Uri.CheckHostName reports as an
                    // IP address, or cannot classify, is stored unchanged as DeviceIP.
                    if(IsHostname(portname) == true)
                    {
                        // This DNS lookup sits outside the try below, so a name that cannot be
                        // resolved throws out of the constructor.
                        ApplicationData.DeviceIP = ConvertHostNametoIPAddress(portname);
                    }
                    else
                    {
                        ApplicationData.DeviceIP = portname;
                    }
              
                    // In network mode args[2] held the port, so the driver name moves to args[3].
                    ApplicationData.DriverName = args[3];
                    logger.Debug("CounterMainForm: Device IP Address - " + ApplicationData.DeviceIP);
                 }
             }

            // CultureInfo throws for a culture name it does not recognise. The catch then switches
            // the UI culture to English.
            try
            {
                logger.Info("Culture Language: " + ApplicationData.CultureLanguage);
                if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
                {
                    deviceController = new USBDeviceController();
                    // MailSlotControllerData also gets the USB controller.
                    MailSlotControllerData.UsbDeviceController = deviceController;
                }
                else
                {
                    networkDeviceController = new NetworkDeviceController();
                }
                // Set before SetControlStrings, because resmgr.GetString picks its strings by
                // CurrentUICulture.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(ApplicationData.CultureLanguage);
            }
            catch (Exception)
            {
                logger.Error("Culture Language supplied not supported. Using English as fallback.");
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en");
            }

            logger.Info("Language used: " + Thread.CurrentThread.CurrentUICulture.EnglishName);
            //Change outside item control RightToLeft boolean (example: the label "cnt" on bottom right)
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
            {
                // For right-to-left cultures the form, the tab control and the list view are
                // mirrored. Each one needs both RightToLeft and RightToLeftLayout.
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;

                tabControl.RightToLeft = RightToLeft.Yes;
                tabControl.RightToLeftLayout = true;

                //Change RTL for list view
                listView_Counters.RightToLeft = RightToLeft.Yes;
                listView_Counters.RightToLeftLayout = true;
            }

            // Runs last so the texts come from the culture that was finally chosen, including the
            // English fallback.
            SetControlStrings();
        }

        private void StartScheduler()
        {
            // The ScheduledSending instance is not kept. It is created and started once, from the
            // constructor.
            new ScheduledSending().Start();
        }

        internal void HideSystemIcon()
        {
            // The icon on the system tray is only shown while the window is hidden.
            // The application can't simply exit, since the GUI is being executed in Maint environment.
            sysTray.Visible = false;
            // The menu is attached while the icon is hidden, so it is ready when FormClosing shows
            // the icon.
            sysTray.ContextMenuStrip = cmenuSysTray;
        }

        internal void EnableSysTrayRestoreMenu()
        {
            // The Restore item is enabled once at startup. Nothing in this class disables it.
            miSysTrayRestore.Enabled = true;
        }

        private void SetControlStrings()
        {
            // Called from InitializeMainForm after the culture is fixed. Each text is a resource
            // key looked up in the current UI culture.
            Text = resmgr.GetString("counter_monitor"); //title - "Counter Monitor" - item called from resmgr
            tabPage_CounterInfo.Text = resmgr.GetString("tabPage_CounterInfo"); //text counter info
            btn_refresh.Text = resmgr.GetString("btn_refresh"); //Text for refresh button
            btn_exportFile.Text = resmgr.GetString("btn_exportFile"); //text for export button
            btn_send.Text = resmgr.GetString("btn_send"); //Text for send button
            btn_settings.Text = resmgr.GetString("btn_settings"); //Text for setting button

            // The group's key is "FunctionHeader" and its header is the localized function_group
            // text. The same instance is reused on every rebuild.
            lvGroup = new ListViewGroup("FunctionHeader", resmgr.GetString("function_group")); //for counter info tab "Function"
        }

        private void UpdateSettingsWarning(bool settingsConfigured)
        {
            // An icon that is visible doubles as the "settings missing" flag that btn_send_Click
            // and btn_settings_Click read.
            if (settingsConfigured)
                picBox_warning.Visible = false; // hide warning icon
            else
                picBox_warning.Visible = true; // display warning icon
        }

        /// <summary>
        /// Rebuilds the list from scratch. Printer-only models get one row (print count); other
        /// models get two (print, then scan). For example, printCount 1200 and scanCount 300 on a
        /// non-printer model give a print row showing "1200" and a scan row showing "300", with the
        /// total column holding the counts.
        /// </summary>
        private void PrepareCounterView()
        {
            int i = 0;
            logger.Debug("CounterMainForm: PrepareCounterView()");
            // Columns, groups, items and both backing lists are cleared first, because this runs
            // again after every refresh, send and EnableButtons call. Without clearing, rows and
            // columns would pile up.
            listView_Counters.Columns.Clear();
            listView_Counters.Groups.Clear();
            listView_Counters.Items.Clear();
            listView_Counters.Refresh();
            rowHeaders.Clear();
            deviceCounters.Clear();

            // Prepare Columns
            listView_Counters.Columns.Add(string.Empty, 10); //icon column
            // The first column holds the item's own empty text. The row title and the count are
            // therefore added as subitems so they land in the second and third columns.
            listView_Counters.Columns.Add(string.Empty, 83, HorizontalAlignment.Left); //printer and scanner header note: 83 is the total width of the column
            listView_Counters.Columns.Add(resmgr.GetString("counter_column_total"), 100, HorizontalAlignment.Center);

            // Prepare Group
            listView_Counters.Groups.Add(lvGroup);

            // Prepare model type first
            if (ApplicationData.IsPrinterModel)
            {
                // IsPrinterModel comes from SetDeviceType, and GetDeviceCounters may set it to
                // false when a scan count was read.
                logger.Debug("CounterMainForm: isPrinter: " + ApplicationData.IsPrinterModel.ToString());
                rowHeaders.Add(resmgr.GetString("printer_row_title"));

                // Counts are stored as text because they become list subitems and export values.
                deviceCounters.Add(printCount.ToString());
            }
            else
            {
                rowHeaders.Add(resmgr.GetString("printer_row_title"));
                rowHeaders.Add(resmgr.GetString("scanner_row_title"));

                deviceCounters.Add(printCount.ToString());
                deviceCounters.Add(scanCount.ToString());
            }

            // i walks deviceCounters in step with rowHeaders, so the two lists must have the same
            // length. The branches above keep them equal.
            foreach (var header in rowHeaders)
            {
                var listItem = new ListViewItem();
                listItem.Group = lvGroup;
                listItem.SubItems.Add(header);
                listItem.SubItems.Add(deviceCounters[i]);
                listView_Counters.Items.Add(listItem);

                i++;
            }
            logger.Debug("CounterMainForm: PrepareCounterView() --- END");
        }

        /// <summary>
        /// Reads the status and treats the device as online unless the text equals the localized
        /// status_offline string. isExport only decides which error box appears: no response for a
        /// normal read, export disabled for an export. This method is run inside WaitingForm
        /// workers, and its message boxes are raised from there.
        /// </summary>
        private bool GetDeviceStatus(bool isExport)
        {
            // Starting from true means any status other than the offline text, even an empty one,
            // counts as online.
            isOnline = true; //assumption on getting the device satus is the connection is ok.

            logger.Debug("CounterMainForm: GetDeviceStatus()");
            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
            {
                deviceStatus = deviceController.GetDeviceStatus();
            }
            else
            {
                deviceStatus = networkDeviceController.GetDeviceStatus(ApplicationData.DeviceIP);
            }

            // The controller's answer is compared with the resource string for the current
            // culture, so both must come from the same language.
            if (deviceStatus == resmgr.GetString("status_offline"))
            {
                isOnline = false; // set to false as this is initialized in the main whether the app is online or offline
                if (!isExport)
                {
                    //for right-to-left windows say ok message box
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                    {
                        MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                        MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                }
                else
                {
                    //for right-to-left windows say ok message box
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                    {
                        MessageBox.Show(resmgr.GetString("alert_export_disabled"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                        MessageBox.Show(resmgr.GetString("alert_export_disabled"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);
                }
                // Both log lines are written on either branch, including the export-disabled line
                // after a normal status read.
                logger.Error("CounterMainForm.GetDeviceStatus() - Connection Error: No response from device");
                logger.Info("CounterMainForm: Export is disabled");
            }

            // The same value is also kept in the isOnline field, which callers rely on as well.
            return isOnline;

        }

        /// <summary>
        /// Stores the serial number in ApplicationData for later use. Only null counts as a
        /// failure: it gets an error box and a log entry, with no retry. An empty string is
        /// accepted.
        /// </summary>
        private void GetSerialNumber()
        {
            logger.Debug("GetSerialNumber() Method CALLED");

            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
            {
                ApplicationData.SerialNumber = deviceController.GetSerialNumber();
            }
            else
            {
                ApplicationData.SerialNumber = networkDeviceController.GetSerialNumber();
            }

            if (ApplicationData.SerialNumber == null)
            {
                //for right-to-left windows say ok message box
                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                {
                    MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                    MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);
                logger.Error("CounterMainForm.GetSerialNumber() - DEVICE CONNECTION ERROR: Required values are not yet retrievable.");
            }

            logger.Debug("GetSerialNumber() Method END");
        }

        /// <summary>
        /// Returns false when the print count is negative or, over USB, when the scan text is null.
        /// Non-empty scan text is parsed with Int32.Parse, which throws FormatException for
        /// non-numeric text. For example, "5678" sets scanCount to 5678 and marks the device as not
        /// printer-only.
        /// </summary>
        private bool GetDeviceCounters()
        {
            logger.Debug("GetDeviceCounters() Method CALLED");
            string scanCountText = "";

            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
            {

                // A negative count is the controller's failure signal. It stops the method before
                // the scan count is read.
                printCount = deviceController.GetPrintCount();

                if (printCount < 0)
                {
                    return false;
                }

                scanCountText = deviceController.GetScanCount();

                // Over USB three cases are handled: text with a value is a scanner count, an empty
                // string means printer-only and is accepted, and null means the read failed.
                if ((scanCountText != "") && (scanCountText != null))
                {
                    scanCount = Int32.Parse(scanCountText);
                    logger.Debug("CounterMainForm: ScanCount - " + scanCount.ToString());
                    // Having a scan count overrides the printer-only flag from SetDeviceType.
                    // Empty text leaves that flag as it was.
                    ApplicationData.IsPrinterModel = false;
                }
                else if (scanCountText == null)
                {
                    //sometimes it will throw an exception, which means the scanCount not set.
                    logger.Debug("CounterMainForm: ScanCount Not Retrieved");
                    return false;
                }
            }
            else
            {
                // Runs the controller's new-device handling before the counters are read over the
                // network.
                networkDeviceController.HandleNewDeviceEvent(); //basically it just runs to have its event to execute the next piece of code.

                printCount = networkDeviceController.GetPrintCount();

                if (printCount < 0)
                {
                    return false;
                }

                scanCountText = networkDeviceController.GetScanCount();

                // On the network path only an empty string is handled as "no scanner".
                if (scanCountText != "")
                {
                    scanCount = Int32.Parse(scanCountText);
                    logger.Debug("CounterMainForm: ScanCount - " + scanCount.ToString());
                    ApplicationData.IsPrinterModel = false;
                }

            }

            logger.Debug("GetDeviceCounters() Method END");
            // Reached on both paths when the print count was non-negative.
            return true;

        }

        /// <summary>
        /// The worker that StartRetrieveAllCounters runs inside a WaitingForm. The status is
        /// checked first, and counters are read only when it is not offline.
        /// </summary>
        private void RetrieveAllCounters()
        {
            isOnline = GetDeviceStatus(false);
            if (isOnline == true)
            {
                // Runs before GetDeviceCounters, so the model flags from ModelHandler are in place
                // and a scan count read afterwards can still clear IsPrinterModel.
                SetDeviceType();
                // isOnline now reflects whether the counters were read, not just the status.
                isOnline = GetDeviceCounters();
            }
            logger.Debug("Counters Retrieved");
        }

        /// <summary>
        /// Shows the waiting dialog around RetrieveAllCounters. It returns true only if the dialog
        /// returns OK and isOnline is still true afterwards. An exception while creating or showing
        /// the dialog is logged and gives false.
        /// </summary>
        private bool StartRetrieveAllCounters()
        {
            logger.Debug("CounterMainForm: () --- START");
            bool success =false;
            try
            {
                using (WaitingForm Wf = new WaitingForm(RetrieveAllCounters))
                {
                    success = Wf.ShowDialog() == DialogResult.OK && isOnline;
                }
            }
            catch (Exception e)
            {
                logger.Error("StartRetrieveAllCounters Exception Occured: " + e.Message);
            }


            logger.Debug("CounterMainForm: StartRetrieveAllCounters() --- END: " + success.ToString());

            return success;
        }

        /// <summary>
        /// Copies deviceStatus and the device name to the labels. It is called after every path
        /// that changes deviceStatus.
        /// </summary>
        private void SetDeviceInfo()
        {
            lbl_deviceStatus.Text = deviceStatus;
            lbl_modelName.Text = ApplicationData.DeviceName;
        }

        /// <summary>
        /// Below the 4.8 threshold it shows an error and ends the process through Environment.Exit
        /// with the current exit code. Any exception from reading the registry, including a missing
        /// key, is only logged, and startup continues.
        /// </summary>
        private void CheckDotNet()
        {
            try
            {
                bool FourPointEightOrLater; // 528040; according to the website this is the Release Key for Catalog 4.8 (for Windows 10 May 2019 Update (1903), Windows 10 November 2019 Update (1909), Windows 10 May 2020 Update (2004), and Windows 10 October 2020 Update (20H2))
                // Fills the flag through the out parameter and logs the detected version text.
                Get48FromRegistry(out FourPointEightOrLater);
                if (!FourPointEightOrLater)
                {
                    //for right-to-left windows say ok message box
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                    {
                        MessageBox.Show(resmgr.GetString("ERR_DOTNETREQUIRED"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }                        
                    else
                        MessageBox.Show(resmgr.GetString("ERR_DOTNETREQUIRED"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Error);

                    logger.Info("############# Shutting down Counter Monitor #############");
                    // Ends the whole process straight away; the constructor does not continue.
                    Environment.Exit(Environment.ExitCode);
                }
            }
            catch (Exception exObj)
            {
                logger.Info("############# Shutting down Counter Monitor #############");
                logger.Error(exObj);
            }
        }

        //
        // Checking .NET version on the device registry
        private void Get48FromRegistry(out bool FourPointEightOrLater)
        {
            // Opens the registry key for the .NET Framework entry.

            using (RegistryKey ndpKey =
                RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).
                OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
            {
                // Opens the 32-bit registry view of HKLM. Convert.ToInt32 turns a missing Release
                // value (null) into 0, which reads as below 4.8.
                int releaseKey = Convert.ToInt32(ndpKey.GetValue("Release"));
                logger.Info(".NET Framework Version: " + CheckFor48DotVersion(releaseKey, out FourPointEightOrLater));
            }
        }

        // Checking the version using >= enables forward compatibility.
        private string CheckFor48DotVersion(int releaseKey, out bool OrLater)
        {
            // A plain lower-bound test: 528039 gives false, while 528040 or any larger release
            // value gives true.
            if (releaseKey >= 528040)
            {
                OrLater = true;
                return "4.8 or later";
            }
            else
            {
                OrLater = false;
                return "No 4.8 or later version detected";
            }
        }

        private string GetVersion()
        {
            // ProductVersion comes from the executable's version resource. A version of 1.2.0 is
            // shown as "v1.2.0".
            FileVersionInfo versionInfo = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location);
            logger.Info("Counter Monitor version: " + versionInfo.ProductVersion);
            return "v" + versionInfo.ProductVersion;
        }

        #region Form's close event

        // Override the closing event to instead minimize to the taskbar tray
        private void CounterMainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close is cancelled every time this fires, so the window is hidden to the tray
            // instead. The tray Exit item ends the process instead.
            e.Cancel = true;
            Hide();
            // The tray icon is shown only while the window is hidden; RestoreForm hides it again.
            sysTray.Visible = true;
        }
        #endregion

        /// <summary>
        /// The opposite of the close handler: it hides the tray icon, shows the form and clears any
        /// minimized state. The callers refresh the counters afterwards.
        /// </summary>
        internal void RestoreForm()
        {
            sysTray.Visible = false;
            Show();
            WindowState = FormWindowState.Normal;
        }

        // Opens up Settings window
        private void btn_settings_Click(object sender, EventArgs e)
        {
            // Passes true when the warning icon is hidden, meaning a settings file existed at
            // startup.
            using (SettingsLauncher settings = new SettingsLauncher(!picBox_warning.Visible))
            {
                settings.Owner = this;
                settings.FormBorderStyle = FormBorderStyle.FixedDialog;
                settings.ShowDialog();

            }

        }

        /// <summary>
        /// Refreshes the status labels without touching isOnline and without showing any message,
        /// unlike GetDeviceStatus.
        /// </summary>
        public void GetStatus()
        {
            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
                deviceStatus = deviceController.GetDeviceStatus();
            else
                deviceStatus = networkDeviceController.GetDeviceStatus(ApplicationData.DeviceIP);

            SetDeviceInfo();
        }

        /// <summary>
        /// Sends only when the settings warning is hidden. It refreshes first so deviceStatus is
        /// current, then sends only if the status is ready or processing. Any other status is
        /// logged as a failed manual send and disables export and send. Whenever settings exist,
        /// the list is rebuilt at the end.
        /// </summary>
        private void btn_send_Click(object sender, EventArgs e)
        {
            if (picBox_warning.Visible == false)
            {
                // Shows its own waiting dialog and re-reads the status and counters before the
                // status is tested.
                StartRefresh();

                // After each modal dialog, focus is moved to dummy_label.
                dummy_label.Focus();

                // Both allowed states are matched against localized resource texts, the same way
                // the offline test is.
                if (deviceStatus == resmgr.GetString("status_ready") || deviceStatus == resmgr.GetString("status_processing"))
                {
                    // ManualSendFileToServer sets sendError while it runs, and the checks below
                    // read it once the dialog closes.
                    using (WaitingForm Wf = new WaitingForm(ManualSendFileToServer))
                    {
                        Wf.ShowDialog(this);
                    }

                    dummy_label.Focus();
                    if (sendError == false)
                    {
                        //for right-to-left windows say ok message box
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                        {
                            MessageBox.Show(resmgr.GetString("successful_file_sending"), resmgr.GetString("counter_monitor"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
                                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                            MessageBox.Show(resmgr.GetString("successful_file_sending"), resmgr.GetString("counter_monitor"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Information);

                        // A success entry is written to the event log only after the message box
                        // is dismissed.
                        DataController.LogEventRecord(new LogEvent()
                        {
                            DateAndTime = DataController.GetDate(),
                            Type = LogEvent.EventType.MANUAL_SEND,
                            History = StringController.GetStringId("event_log_manual_send"),
                            Result = StringController.GetStringId("event_log_success_result")
                        });
                    }
                    else
                    {
                        //for right-to-left windows say ok message box
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                        {
                            MessageBox.Show(resmgr.GetString("error_file_sending"), resmgr.GetString("counter_monitor"),
                                           MessageBoxButtons.OK,
                                           MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                           MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                            MessageBox.Show(resmgr.GetString("error_file_sending"), resmgr.GetString("counter_monitor"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);

                        DataController.LogEventRecord(new LogEvent()
                        {
                            DateAndTime = DataController.GetDate(),
                            Type = LogEvent.EventType.MANUAL_SEND,
                            History = StringController.GetStringId("event_log_manual_send"),
                            Result = StringController.GetStringId("event_log_error_result")
                        });
                    }
                }
                else
                {
                    // This branch shows no message, only the log entry. The disabled buttons stay
                    // off until EnableButtons runs again.
                    DataController.LogEventRecord(new LogEvent()
                    {
                        DateAndTime = DataController.GetDate(),
                        Type = LogEvent.EventType.MANUAL_SEND,
                        History = StringController.GetStringId("event_log_manual_send"),
                        Result = StringController.GetStringId("event_log_error_result")
                    });

                    btn_send.Enabled = false;
                    btn_exportFile.Enabled = false;
                }

                // Rebuilds the list from the counters that StartRefresh just read.
                PrepareCounterView();

            }
            else
            {
                // If settings are missing, the user is offered the settings dialog. Nothing is
                // sent on this path.
                DialogResult result = MessageBox.Show(resmgr.GetString("warning_settings_not_configured") + " " +
                                                      resmgr.GetString("warning_settings_configure_now"), resmgr.GetString("counter_monitor"), MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    // Unlike btn_settings_Click, this constructor call passes no settings flag.
                    using (SettingsLauncher settings = new SettingsLauncher())
                    {
                        settings.Owner = this;
                        settings.FormBorderStyle = FormBorderStyle.FixedDialog;
                        settings.ShowDialog();
                    }

                }

            }

        }

        /// <summary>
        /// Sets sendError to true first, so it stays true if the settings cannot be loaded. It
        /// exports without messages to produce fileName, then sends that file. ManualSending
        /// returning true clears the error flag.
        /// </summary>
        public void ManualSendFileToServer()
        {
            sendError = true;
            ExportFileWithoutMessage();

            CounterMonitorSettingsData settingsData = new CounterMonitorSettingsData();

            if (DataController.LoadData<CounterMonitorSettingsData>(ref settingsData, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
            {
                SendFileController sendController = new SendFileController();
                // The send result is inverted: true from ManualSending means no error.
                sendError = sendController.ManualSending(fileName) ? false : true;
            }
        }

        /// <summary>
        /// Runs ExportFile in a waiting dialog, then reports the result. An export exception is
        /// shown and logged as an error. An offline device gets only an error log entry, since
        /// GetDeviceStatus already showed the export-disabled box. Any other outcome is logged and
        /// shown as a success.
        /// </summary>
        private void btn_exportFile_Click(object sender, EventArgs e)
        {
            using (WaitingForm Wf = new WaitingForm(ExportFile))
            {
                Wf.ShowDialog(this);
            }

            dummy_label.Focus();

            // exportError is true only when StartExport threw. An offline status skips the export
            // entirely and leaves the flag false.
            if (exportError == true)
            {
                //for right-to-left windows say ok message box
                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                {
                    MessageBox.Show(resmgr.GetString("error_export_failed"), resmgr.GetString("counter_monitor"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                    MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                    MessageBox.Show(resmgr.GetString("error_export_failed"), resmgr.GetString("counter_monitor"),
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Error);

                DataController.LogEventRecord(new LogEvent()
                {
                    DateAndTime = DataController.GetDate(),
                    Type = LogEvent.EventType.UPDATE,
                    UpdateHistory = StringController.GetStringId("event_log_export_data"),
                    History = StringController.GetStringId("event_log_export"),
                    Result = StringController.GetStringId("event_log_error_result")
                });
            }
            else
            {
                // Still log an error when the device went offline, even if the serial number is empty or missing.
                if (!(deviceStatus.Equals(resmgr.GetString("status_offline"))))
                {
                    // Success is recorded whenever the status is not offline and no exception
                    // occurred.
                    DataController.LogEventRecord(new LogEvent()
                    {
                        DateAndTime = DataController.GetDate(),
                        Type = LogEvent.EventType.UPDATE,
                        UpdateHistory = StringController.GetStringId("event_log_export_data"),
                        History = StringController.GetStringId("event_log_export"),
                        Result = StringController.GetStringId("event_log_success_result")
                    });
              

                    //for right-to-left windows say ok message box
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                    {
                        MessageBox.Show(resmgr.GetString("export_to_file_success"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information, MessageBoxDefaultButton.Button1,
                                        MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                        MessageBox.Show(resmgr.GetString("export_to_file_success"), resmgr.GetString("counter_monitor"),
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);

                }
                else
                {
                    // Setting isOnline to false before EnableButtons disables export and send,
                    // leaving the list as it is.
                    isOnline = false;
                    EnableButtons();
                    DataController.LogEventRecord(new LogEvent()
                    {
                        DateAndTime = DataController.GetDate(),
                        Type = LogEvent.EventType.UPDATE,
                        UpdateHistory = StringController.GetStringId("event_log_export_data"),
                        History = StringController.GetStringId("event_log_export"),
                        Result = StringController.GetStringId("event_log_error_result")
                    });
                }
            }
            {
                // This block reloads the event log file and only logs whether it could be read
                // back.
                LogHistory logHistory = new LogHistory();

                if (DataController.LoadData<LogHistory>(ref logHistory, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_EVENTLOG_FILENAME))
                    logger.Info("########## Export Event Log Recorded: Success ##########");
                else
                    logger.Info("########## Export Event Log Recorded: Fail ##########");
            }

        }

        // This method contains the Export codes, using the counter file format from the settings
        private void ExportFile()
        {
            // The export worker. It re-reads the status with the export-disabled message, defaults
            // to CSV, and uses the counter file format from the settings file when that file
            // exists and loads. It exports deviceCounters as last built, not a fresh reading.
            exportError = false;
            logger.Info("########## Starting Export ##########");
            // Re-checks the status, which can switch isOnline either way before the export
            // decision.
            isOnline = GetDeviceStatus(true);
            SetDeviceInfo();
            FileFormat fileFormat = FileFormat.CSV;

            if (isOnline == true)
            {
                ExportController exportController;

                if (DataController.CheckFileSettingsExist())
                {
                    CounterMonitorSettingsData settingsData = new CounterMonitorSettingsData();

                    if (DataController.LoadData<CounterMonitorSettingsData>(ref settingsData, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                        fileFormat = settingsData.GeneralSettingsSchedulingValue.CounterFileFormat;

                }

                // XML is used only when the setting equals XML; any other value keeps CSV.
                exportController = new ExportController("CSV");
                if (fileFormat == FileFormat.XML)
                    exportController = new ExportController("XML");

                try
                {
                    // This call passes true; ExportFileWithoutMessage passes false.
                    fileName = exportController.StartExport(deviceCounters, true);
                }
                catch (Exception)
                {
                    // Only an exception marks the export as failed. Whatever StartExport returns
                    // is accepted.
                    exportError = true;
                }

            }

            dummy_label.Focus();

            logger.Info("########## Export Process Finished ##########");
        }

        /// <summary>
        /// Like ExportFile but with no message box, because it reads the status straight from the
        /// controller. It can only switch isOnline to false; while the device answers, isOnline
        /// keeps its previous value. fileName is reset to null, so a skipped or failed export
        /// returns null.
        /// </summary>
        private string ExportFileWithoutMessage()
        {
            exportError = false;
            fileName = null;
            logger.Info("########## Starting ExportFileWithoutMessage ##########");

            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
            {
                deviceStatus = deviceController.GetDeviceStatus();
            }
            else
            {
                deviceStatus = networkDeviceController.GetDeviceStatus(ApplicationData.DeviceIP);
            }

            // No message is shown here; the offline state only stops the export below.
            if (deviceStatus == resmgr.GetString("status_offline"))
                isOnline = false;

            SetDeviceInfo();
            FileFormat fileFormat = FileFormat.CSV;

            if (isOnline == true)
            {
                ExportController exportController;

                if (DataController.CheckFileSettingsExist())
                {
                    CounterMonitorSettingsData settingsData = new CounterMonitorSettingsData();

                    if (DataController.LoadData<CounterMonitorSettingsData>(ref settingsData, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                        fileFormat = settingsData.GeneralSettingsSchedulingValue.CounterFileFormat;

                }

                exportController = new ExportController("CSV");
                if (fileFormat == FileFormat.XML)
                    exportController = new ExportController("XML");

                try
                {
                    // This call passes false; ExportFile passes true.
                    fileName = exportController.StartExport(deviceCounters, false);
                }
                catch (Exception)
                {
                    exportError = true;
                }
            }

            // Also stored in fileName, which is what ManualSendFileToServer actually uses.
            return fileName;
        }

        private void btn_refresh_Click(object sender, EventArgs e)
        {
            // Reads the status and counters first, so EnableButtons sees the current isOnline.
            StartRefresh();
            EnableButtons();
        }

        /// <summary>
        /// Turns export and send on or off to match isOnline. When online it also rebuilds the
        /// counter list.
        /// </summary>
        public void EnableButtons()
        {
            if (isOnline == true)
            {
                btn_exportFile.Enabled = true;
                btn_send.Enabled = true;
                PrepareCounterView();
            }
            else
            {
                btn_exportFile.Enabled = false;
                btn_send.Enabled = false;
            }
        }

        /// <summary>
        /// The refresh worker run by StartRefresh. It checks the status and, if online, calls
        /// StartRetrieveAllCounters. That call shows a second waiting dialog and reads the status
        /// again. If the counters cannot be read, it forces the offline state, disables the buttons
        /// and shows the no-response error.
        /// </summary>
        private void RefreshCounterMonitor()
        {
            try
            {
                logger.Info("########## Refresh Counter Monitor ##########");
                bool isSuccess = false;

                // An offline status shows the no-response box here and skips the counter read.
                isOnline = GetDeviceStatus(false);
                logger.Debug("Is Device Online: " + isOnline.ToString());

                if (isOnline == true)
                {
                    isSuccess = StartRetrieveAllCounters();

                    if (isSuccess == false)
                    {
                        //if the value of isOnline is true and the retrieved counters is false, official setting of disabled buttons could be adjusted. 
                        isOnline = false;
                        // Forcing the offline text makes the label, and later offline checks in
                        // the export and send handlers, treat the device as offline.
                        deviceStatus = resmgr.GetString("status_offline");
                        btn_exportFile.Enabled = false;
                        btn_send.Enabled = false;
                        logger.Error("Getting Device Counters Failed. Export button is disabled. Status is set to Offline");

                        //for right-to-left windows say ok message box
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft == true)
                        {
                            MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error, MessageBoxDefaultButton.Button1,
                                            MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                            MessageBox.Show(resmgr.GetString("ERR_MAILSLOTNORESPONSE"), resmgr.GetString("counter_monitor"),
                                            MessageBoxButtons.OK,
                                            MessageBoxIcon.Error);
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception only logs its stack trace; isOnline and deviceStatus keep whatever
                // was set before the failure.
                logger.Error("RefreshCounterMonitor Error: " + e.StackTrace);
            }
        }

        /// <summary>
        /// Runs RefreshCounterMonitor in a waiting dialog owned by this form, then updates the
        /// labels from the new deviceStatus.
        /// </summary>
        private void StartRefresh()
        {
            using (WaitingForm Wf = new WaitingForm(RefreshCounterMonitor))
            {
                Wf.ShowDialog(this);
            }

            SetDeviceInfo();
            dummy_label.Focus();
        }

        //To get the exact device type, since the string extraction is failing every counter retrieval on different machines
        private void SetDeviceType()
        {
            // Both flags come from ModelHandler, looked up by the driver name from the arguments.
            ApplicationData.IsPrinterModel = ModelHandler.Instance.IsPrinterDevice(ApplicationData.DriverName);
            ApplicationData.IsFAXSupported = ModelHandler.Instance.IsDeviceFAXCapable(ApplicationData.DriverName);
            logger.Info("IsPrinterModel: " + ApplicationData.IsPrinterModel);
            logger.Info("IsFAXSupported: " + ApplicationData.IsFAXSupported);
        }

        /// <summary>
        /// Looks for conf\log4net.config in the folder that holds the executing assembly.
        /// </summary>
        private static void InitLog()
        {
            FileInfo fileInfo;

            fileInfo = new FileInfo(Assembly.GetExecutingAssembly().Location);

            log4net.Config.XmlConfigurator.Configure(new FileInfo(fileInfo.DirectoryName + "\\conf\\log4net.config"));
        }

        //For language preloader//
        private static void InstallFont()
        {
            // The font file is expected in a font folder under the startup path.
            string fontPath = Application.StartupPath + @"\font\NotoSans-Bold.ttf";
            logger.Info("fontDirectory: " + fontPath);
            AddFontResource(fontPath);
        }
        /// <summary>
        /// Imports the wide-character GDI AddFontResourceW. It returns how many fonts were added,
        /// or 0 on failure.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "AddFontResourceW", SetLastError = true)]
        public static extern int AddFontResource([In][MarshalAs(UnmanagedType.LPWStr)] string lpFileName);
        /// <summary>
        /// The matching GDI call that removes a font added with AddFontResource.
        /// </summary>
        [DllImport("gdi32.dll", EntryPoint = "RemoveFontResourceW", SetLastError = true)]
        public static extern int RemoveFontResource([In][MarshalAs(UnmanagedType.LPWStr)] string lpFileName);

        // Resolves a port name given as host name into its IP address.
        public static string ConvertHostNametoIPAddress(string hostname)
        {
            // Uses System.Net

            var hostEntry = Dns.GetHostEntry(hostname);
            // Returns the first IPv4 address in the DNS result. If there is none, the last address
            // of any family is left. For example, an IPv6 address followed by an IPv4 one returns
            // the IPv4 one. An empty address list returns an empty string.
            var ipAddresses = hostEntry.AddressList;
            StringBuilder sb = new StringBuilder();
            foreach (var ipAddress in ipAddresses)
            {
                // The builder is cleared on each pass, so it only ever holds the latest address.
                sb.Clear().Append(ipAddress);
                if (ipAddress.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
                {
                    // Stops at the first IPv4 address, so later addresses are ignored.
                    break;
                }
            }
            logger.Info("CounterMainForm: We have resolved the hostname ("+ hostname + ") into an IPv4 address --- > " + sb.ToString());
            return sb.ToString();
        }


        /// <summary>
        /// Only Uri.CheckHostName's Dns result counts as a host name. IPv4, IPv6, Basic and Unknown
        /// results all return false, so an unusable name is treated as an address and passed
        /// through as typed.
        /// </summary>
        public static bool IsHostname(string portname)
        {
            // Uses System
            var hostnameType = Uri.CheckHostName(portname);
            if(hostnameType == UriHostNameType.Dns)
            {
                logger.Info("CounterMainForm: The port name is a hostname " + portname);
                return true;
            }
            logger.Info("CounterMainForm: The port name is an IP address " + portname);
            return false;
        }

        

        /// <summary>
        /// Opens the About window as a modal dialog.
        /// </summary>
        private void linkLabel_version_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            using (AboutForm aboutMe = new AboutForm())
            {
                aboutMe.FormBorderStyle = FormBorderStyle.FixedDialog;
                aboutMe.ShowDialog();
            }
            
        }

        /// <summary>
        /// Cancels every column resize by keeping the current width, so the widths set in
        /// PrepareCounterView stay fixed.
        /// </summary>
        private void listView_Counters_ColumnWidthChanging(object sender, ColumnWidthChangingEventArgs e)
        {
            // this just resets the column width to the original size when being resized
            e.NewWidth = listView_Counters.Columns[e.ColumnIndex].Width;
            logger.Info("Column Width: " + e.NewWidth.ToString());
            e.Cancel = true;
        }

        /// <summary>
        /// The tooltip text is loaded from resources on each hover, so it follows the current UI
        /// culture.
        /// </summary>
        private void picBox_warning_MouseHover(object sender, EventArgs e)
        {
            // the tooltip on the picturebox - warning.
            toolTip_warning.SetToolTip(picBox_warning, resmgr.GetString("warning_settings_not_configured"));
        }

        /// <summary>
        /// Shows the form, then reads the status and counters again, then sets the buttons.
        /// </summary>
        private void miSysTrayRestore_Click(object sender, EventArgs e)
        {
            RestoreForm();
            StartRefresh();
            EnableButtons();
        }

        // Exit the application through the cmenuSysTray
        private void miSysTrayExit_Click(object sender, EventArgs e)
        {
            // To kill our processes.
            Environment.Exit(Environment.ExitCode);
        }

        /// <summary>
        /// Same sequence as the Restore menu item: show, refresh, then enable or disable the
        /// buttons.
        /// </summary>
        private void sysTray_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            RestoreForm();

            StartRefresh();

            EnableButtons();
        }

        /// <summary>
        /// The tooltip text is loaded from resources each time the pointer hovers.
        /// </summary>
        private void btn_exportFile_MouseHover(object sender, EventArgs e)
        {
            toolTipExport.SetToolTip(btn_exportFile, resmgr.GetString("lbl_tooltip_export"));
        }

        /// <summary>
        /// The send button's tooltip is also loaded from resources on hover.
        /// </summary>
        private void btn_send_MouseHover(object sender, EventArgs e)
        {
            toolTipExport.SetToolTip(btn_send, resmgr.GetString("lbl_tooltip_send"));
        }
    }
}
