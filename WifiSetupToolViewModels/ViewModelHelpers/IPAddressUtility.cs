/*
 * Reads the device's Wi-Fi IP address through the main view model's mailslot client, then checks a
 * hex-encoded address. GetIPAddressInString sends the query and waits on a worker thread that
 * fills the main view model's response list. It takes the first response value and returns it
 * after conversion by the main view model. IsIPAddressValidChecking turns a hex string into dotted
 * text, stores that in DeviceIPAddress and IsIPAddressValid, and validates it with
 * IsAValidIPv4Address. PingHost reports whether the host answers one ping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Threading;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.ViewModels;

namespace WifiSetupToolViewModels.ViewModelHelpers
{
    internal class IPAddressUtility
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }
        private LoggerService Log;
        
        private string deviceIPAddress;
        private bool isIPAddressValid;
        /// <summary>
        /// Numeric byte values from the last IsIPAddressValidChecking call. The list is cleared at
        /// the start of each call.
        /// </summary>
        private List<int> ipList = new List<int>();

        public IPAddressUtility(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.Log = new LoggerService(typeof(IPAddressUtility));
            this.mainVM = mainVM;
        }

        /// <summary>
        /// Leaves the logger and main view model unset. IsAValidIPv4Address and Split are the only
        /// methods here that use neither.
        /// </summary>
        public IPAddressUtility()
        {
            
        }

        public string DeviceIPAddress
        {
            get
            {
                return deviceIPAddress;
            }

            set
            {
                deviceIPAddress = value;
            }
        }

        public bool IsIPAddressValid
        {
            get
            {
                return isIPAddressValid;
            }

            set
            {
                isIPAddressValid = value;
            }
        }

        /// <summary>
        /// Sending GET Query to MFP for IP address
        /// </summary>
        /// <returns></returns>
        public string GetIPAddressInString()
        {
            this.Log.Info("GetIPAddress() Method Called");
            string hexIPAddress = "";

            // Clears earlier replies so the response list holds only the answer to this query.
            mainVM.ClearDeviceResponse();

            // Create object to query Printer
            mainVM.RunMailslotClientGetter("GET", "WIFI_IP", OID.DeviceIPAddress);

            // When the mailslot is unavailable, the method returns null without going through the
            // hex conversion below.
            if (!mainVM.ClientMailSlotIsAvailable)
            {
                this.Log.Info("GetIPAddress() Method >> Cannot proceed - Mail Slot Error");
                return null;
            }
            else
            {
                this.Log.Info("GetIPAddress() Method >> Start Thread");
                Thread thr = new Thread(new ThreadStart( mainVM.PopulateClientToolMailSlotResponse));
                thr.Start();
                // Busy-waits until the worker thread has left the Unstarted state, then Join
                // blocks until the response list is filled.
                do
                {
                    ;
                }
                while (thr.ThreadState == ThreadState.Unstarted);
                Thread.Sleep(1);
                // blocks the current thread until the started thread terminates
                thr.Join();
                this.Log.Info("GetIPAddress() Method >> End Thread");

                // Getter SUCCESSFUL
                if (mainVM.DeviceResponseValue.Count > 0)
                {
                    this.Log.Info("GetIPAddress() Method >> Get Response");
                    // Whitespace-only replies leave hexIPAddress empty. The reply list is cleared
                    // on both branches, so the next query starts empty.
                    if (!mainVM.DeviceResponseValue[0].Trim().Equals(""))
                    {
                        hexIPAddress = mainVM.DeviceResponseValue[0].Trim();
                    }
                    this.Log.Info("IP Address value extracted: " + hexIPAddress);
                    mainVM.ClearDeviceResponse();
                }
                else
                {
                    this.Log.Info("GetIPAddress() Method >> No Response");
                    mainVM.ClearDeviceResponse();
                }
            }

            this.Log.Info("GetIPAddress() Method END");
            // Reached both with and without a reply, so the converter can receive an empty string.
            return mainVM.ConvertFromHexToString(hexIPAddress);
        }

        /// <summary>
        /// Convert output to string and check if it is in IP Address format
        /// </summary>
        /// <param name="hexIPAddress"></param>
        /// <returns></returns>
        public bool IsIPAddressValidChecking(string hexIPAddress)
        {
            IEnumerable<string> hexPairs = Split(hexIPAddress, 2);
            deviceIPAddress = string.Empty;
            ipList.Clear();

            foreach (string hexPair in hexPairs)
            {
                deviceIPAddress += Convert.ToInt32(hexPair, 16) + ".";
                ipList.Add(Convert.ToInt32(hexPair, 16));
            }

            // Remove extra "." at the end of string after hexString conversion
            deviceIPAddress = deviceIPAddress.TrimEnd('.');

            // Both DeviceIPAddress and IsIPAddressValid keep the outcome of this call until the
            // next one.
            isIPAddressValid = IsAValidIPv4Address(deviceIPAddress);
            Log.Debug("IP Address: " + deviceIPAddress);
            return isIPAddressValid;
        }

        public IEnumerable<String> Split(string str, int chunkSize)
        {
            // Integer division drops a trailing partial chunk: a 9-character string yields 4
            // pairs, and its last digit is ignored. The sequence is built lazily, so the
            // substrings are taken while the caller enumerates.
            return Enumerable.Range(0, str.Length / chunkSize)
                .Select(i => str.Substring(i * chunkSize, chunkSize));
        }

        /// <summary>
        /// To check if the value is an IPV4 Address
        /// </summary>
        /// <param name="ipString"></param>
        /// <returns></returns>
        public bool IsAValidIPv4Address(string ipString)
        {
            if (String.IsNullOrWhiteSpace(ipString))
            {
                return false;
            }

            string[] splitValues = ipString.Split('.');

            // Requires exactly four dot-separated parts, so "10.0.0" fails here.
            if (splitValues.Length != 4)
            {
                return false;
            }

            // tryParse default minVal="0" and maxVal="255"
            byte tempForParsing;

            return splitValues.All(r => byte.TryParse(r, out tempForParsing));
        }

        public bool PingHost(string nameOrAddress)
        {
            bool pingSuccess = false;
            Ping pinger = null;
            try
            {
                pinger = new Ping();
                // Sends one echo with the default timeout. Any status other than Success counts as
                // a failure.
                PingReply reply = pinger.Send(nameOrAddress);
                pingSuccess = reply.Status == IPStatus.Success;
            }
            catch (PingException)
            {
                // Discard PingExceptions and return false;
            }
            finally
            {
                // Disposes the Ping on every path, including after a swallowed PingException.
                // Other exception types still propagate to the caller.
                if (pinger != null)
                {
                    pinger.Dispose();
                }
            }

            if (!pingSuccess)
            {
                this.Log.Error("CANNOT PING IP ADDRESS");
            }

            return pingSuccess;
        }
    }
}
