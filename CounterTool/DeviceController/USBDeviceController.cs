using System;
using System.Text;
using System.Threading;
using Jalrovik.CoreServices.Common;
using Jalrovik.CSharp.Common.Helpers;
using OID = Jalrovik.CSharp.Common.Models.OID;

namespace Jalrovik.Device.Controller.DeviceController
{
    /// <summary>
    /// Reads status, serial number and counters of a USB device through the status monitor's mailslots:
    /// requests "GET:LABEL:OID" go to the status monitor's slot, its answers ("... STATUS=0 TYPE=... VALUE=...")
    /// come back on this program's slot, as in the Wi-Fi Setup Tool.
    /// </summary>
    public class USBDeviceController
    {
        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

        /// <summary>How many 10 ms waits an answer may take.</summary>
        private const int ResponseStrikes = 500;

        private readonly string clientSlotName;
        private readonly string serverSlotName;
        private readonly object requestLock = new object();
        private MailslotClient client;
        private volatile bool serverRunning;
        private volatile string response;

        #endregion

        #region Constructor

        public USBDeviceController()
        {
            // This is the status monitor's slot, and the server slot below is this program's; both
            // names are fixed at construction, so a later DeviceName change is not followed.
            clientSlotName = "cydalio\\kmstmvm300\\send\\" + ApplicationData.DeviceName;
            serverSlotName = "jalrovik\\utility\\countermonitor\\" + ApplicationData.DeviceName;

            // Set before the thread starts; only RunMailslotServer clears it, and only once its
            // loop has ended.
            serverRunning = true;
            Thread serverThread = new Thread(RunMailslotServer);
            // A background thread does not keep the process alive on exit.
            serverThread.IsBackground = true;
            serverThread.Start();
        }

        #endregion

        #region Methods

        /// <summary>
        /// A null answer hits the default case and reads as offline.
        /// </summary>
        public string GetDeviceStatus()
        {
            return NetworkDeviceController.GetStatusText(SendGet("PRINTER_STATUS", OID.PrinterStatus));
        }

        /// <summary>Serial number, or null on failure.</summary>
        public string GetSerialNumber()
        {
            string value = SendGet("SERIAL_NUMBER", OID.SerialNumber);
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            try
            {
                // The serial arrives as hex bytes, e.g. "41-42" gives "AB"; a value that is not
                // hex raises FormatException and is returned as received.
                return ConvertFromHexToString(value);
            }
            catch (FormatException)
            {
                return value;
            }
        }

        /// <summary>Printed pages, or -1 on failure.</summary>
        public int GetPrintCount()
        {
            int count;
            return int.TryParse(SendGet("PRINT_COUNT", OID.PrintCount), out count) ? count : -1;
        }

        /// <summary>Scanned pages; "" for a printer model, null on failure.</summary>
        public string GetScanCount()
        {
            if (ApplicationData.IsPrinterModel)
            {
                return string.Empty;
            }
            int count;
            return int.TryParse(SendGet("SCAN_COUNT", OID.ScanCount), out count) ? count.ToString() : null;
        }

        /// <summary>
        /// Sends GET:label:oid and waits for the answer about oid; its VALUE, or null when there is none or its STATUS is not 0.
        /// </summary>
        private string SendGet(string label, string oid)
        {
            // Requests run one at a time because response is a single shared field, and concurrent
            // requests would take each other's answers.
            lock (requestLock)
            {
                if (!serverRunning)
                {
                    logger.Error("USBDeviceController: mailslot server is not running");
                    return null;
                }

                // Cleared before sending so that a stale answer is not taken for this request.
                response = null;
                try
                {
                    if (client == null)
                    {
                        // Created on first use and then kept; if the constructor throws, client
                        // stays null and the next request tries again.
                        client = new MailslotClient(clientSlotName);
                    }
                    client.SendMessage(string.Format("GET:{0}:{1}", label, oid));
                }
                catch (Exception ex)
                {
                    logger.Error("USBDeviceController: MAIL SLOT CONNECTION ERROR - " + ex.Message);
                    return null;
                }

                // 500 waits of 10 ms give an answer about 5 s.
                for (int strike = 0; strike < ResponseStrikes; strike++)
                {
                    string answer = response;
                    // Only an answer naming this oid counts; the server thread may overwrite it
                    // with another message before it is read.
                    if (answer != null && answer.Contains(oid))
                    {
                        // RetrieveValue gives "none" when "STATUS=" or "TYPE" is missing, and that
                        // is treated like a nonzero status.
                        string status = RetrieveValue(answer, "STATUS=", "TYPE").Trim();
                        if (status != "0")
                        {
                            logger.Error("USBDeviceController: " + label + " STATUS=" + status);
                            return null;
                        }
                        return GetValueFromPJLResponse(answer);
                    }
                    Thread.Sleep(10);
                }

                logger.Error("USBDeviceController: no answer for " + label);
                return null;
            }
        }

        private void RunMailslotServer()
        {
            try
            {
                using (MailslotServer server = new MailslotServer(serverSlotName))
                {
                    logger.Info("USBDeviceController: mailslot server running - " + serverSlotName);
                    // The loop only ends when the server throws; serverRunning is then false, and
                    // every later SendGet returns null.
                    while (serverRunning)
                    {
                        string message = server.GetNextMessage();
                        if (message != null)
                        {
                            logger.Debug("USBDeviceController: MAILSLOT SERVER MESSAGE - " + message);
                            // Only the latest message is kept, so an earlier one not yet read is
                            // lost.
                            response = message;
                        }
                        Thread.Sleep(10);
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Error("USBDeviceController: mailslot server failed - " + ex.Message);
            }
            serverRunning = false;
        }

        private static string RetrieveValue(string source, string start, string end)
        {
            int from = source.IndexOf(start, StringComparison.Ordinal);
            if (from < 0)
            {
                return "none";
            }
            from += start.Length;
            int to = source.IndexOf(end, from, StringComparison.Ordinal);
            return to < 0 ? "none" : source.Substring(from, to - from);
        }

        private static string GetValueFromPJLResponse(string answer)
        {
            int from = answer.IndexOf("VALUE=", StringComparison.Ordinal);
            // Takes everything after "VALUE=", turns quotes into spaces and trims; e.g.
            // VALUE="123" gives "123".
            return from < 0 ? string.Empty : answer.Substring(from + "VALUE=".Length).Replace('"', ' ').Trim();
        }

        private static string ConvertFromHexToString(string hex)
        {
            hex = hex.Replace("-", "");
            // With an odd digit count, the last digit is dropped: "414" gives a single byte.
            byte[] bytes = new byte[hex.Length / 2];
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return Encoding.ASCII.GetString(bytes);
        }

        #endregion
    }
}
