using System;
using System.Collections;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Jalrovik.CoreServices.Common;
using Jalrovik.CoreServices.Common.Localization;
using OID = Jalrovik.CSharp.Common.Models.OID;
using Jalrovik.CSharp.Common.Services;

namespace Jalrovik.Device.Controller.DeviceController
{
    /// <summary>
    /// Reads status, serial number and counters of the device at ApplicationData.DeviceIP over SNMP.
    /// </summary>
    public class NetworkDeviceController
    {
        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");
        /// <summary>
        /// Fetched once per instance; the cast throws if the factory returns another adaptor type
        /// for "Snmp".
        /// </summary>
        private readonly SnmpAdaptor adaptor = (SnmpAdaptor)AdaptorFactory.Instance.GetAdaptor("Snmp");
        private Hashtable targetInfo;

        #endregion

        #region Methods

        /// <summary>
        /// Status text of the device at ip: idle is ready, printing or warming up is processing;
        /// no answer (or any other state) is offline.
        /// </summary>
        public string GetDeviceStatus(string ip)
        {
            string status = GetStatusText(GetValue(CreateTarget(ip), OID.PrinterStatus));
            logger.Debug("NetworkDeviceController: status of " + ip + " - " + status);
            return status;
        }

        /// <summary>
        /// Status text of a printer status value (hrPrinterStatus), as both device controllers read it.
        /// </summary>
        internal static string GetStatusText(string value)
        {
            string key;
            switch (value)
            {
                // hrPrinterStatus 3 is idle, 4 printing, 5 warming up; the "" that GetValue
                // returns on no answer falls to offline.
                case "3":
                    key = "status_ready";
                    break;
                case "4":
                case "5":
                    key = "status_processing";
                    break;
                default:
                    key = "status_offline";
                    break;
            }
            return CommonStringResourceManager.StringResourceManager.GetString(key);
        }

        /// <summary>
        /// Takes the device of this run (ApplicationData.DeviceIP) as the target of the next reads.
        /// </summary>
        public void HandleNewDeviceEvent()
        {
            // Replaces any target cached by Target, so later reads go to the current
            // ApplicationData.DeviceIP.
            targetInfo = CreateTarget(ApplicationData.DeviceIP);
        }

        /// <summary>Serial number, or null when the device does not answer.</summary>
        public string GetSerialNumber()
        {
            string serial = new DeviceInfo(Target).GetSerialNumber();
            return string.IsNullOrEmpty(serial) ? null : serial;
        }

        /// <summary>Printed pages, or -1 when the device does not answer.</summary>
        public int GetPrintCount()
        {
            int count;
            // Anything that is not an int, including "" on no answer, becomes -1.
            return int.TryParse(GetValue(Target, OID.PrintCount), out count) ? count : -1;
        }

        /// <summary>Scanned pages; "" for a printer model or when the device does not answer.</summary>
        public string GetScanCount()
        {
            if (ApplicationData.IsPrinterModel)
            {
                return string.Empty;
            }
            int count;
            // The parsed count is written back out, so e.g. "0012" becomes "12"; a non-number
            // becomes "".
            return int.TryParse(GetValue(Target, OID.ScanCount), out count) ? count.ToString() : string.Empty;
        }

        private Hashtable Target
        {
            // Built from DeviceIP on first use and then kept; a changed DeviceIP is only picked up
            // through HandleNewDeviceEvent.
            get { return targetInfo ?? (targetInfo = CreateTarget(ApplicationData.DeviceIP)); }
        }

        private static Hashtable CreateTarget(string ip)
        {
            Hashtable target = new Hashtable();
            target.Add("address", ip);
            return target;
        }

        private string GetValue(Hashtable target, string oid)
        {
            try
            {
                SnmpData data = adaptor.SendGet(new SnmpTarget(target), oid);
                // A send failure, an SNMP error or an empty varbind list all count as no answer
                // and yield "".
                if (data.OpStatus == 0 && data.ErrorStatus == 0 && data.Count > 0)
                {
                    // Trimmed so the status match and int parsing are not thrown off by padding.
                    return data.ToValue(0).ToString().Trim();
                }
                logger.Error("NetworkDeviceController: no answer for " + oid + " (OpStatus " + data.OpStatus + ", ErrorStatus " + data.ErrorStatus + ")");
            }
            catch (Exception ex)
            {
                logger.Error("NetworkDeviceController: " + oid + " - " + ex.Message);
            }
            return string.Empty;
        }

        #endregion
    }
}
