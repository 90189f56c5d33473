/*
 * Finds Wi-Fi capable multifunction printers on the network over SNMP and reports each one once.
 * Discoverer builds one parameter table per network to scan (local IPv4 subnets, IPv6 multicast
 * groups, listed addresses or ranges) on a background worker, then starts one SnmpDiscovery run
 * per table and listens for new-device events. Each reported target is probed through DeviceInfo,
 * which reads its serial number and checks the printer OIDs and the interface table; accepted
 * devices raise AgentFound. A one-second timer ends the session through Cancel once no run is
 * still active, after which DiscoverComplete is raised.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Threading;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Services.Messaging;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Fenvevo.Device.Services.SnmpDiscovery;
using Jalrovik.CSharp.Common.Models;
using System.Net.NetworkInformation;
using System.Net;
using Fenvevo.Core.Adaptors.Dns;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.Services
{
    /// <summary>
    /// Reads values from one SNMP target described by a target-info table; every query builds a
    /// fresh SnmpTarget from that table, so the table's settings at call time apply.
    /// </summary>
    public class DeviceInfo
    {
        Hashtable targetInfo = null;
        SnmpAdaptor adaptor = null;
        AdaptorFactory adaptorFactory = AdaptorFactory.Instance;
        /// <summary>
        /// OIDs requested together in one get by IsActiveMFP; only the error and operation status
        /// of that reply are checked, none of the returned values are read.
        /// </summary>
        private readonly String[] JalrovikPrinterMFP = { OID.PrtGeneralReset,
                                                       OID.BrandName,
                                                       OID.ModelName,
                                                       OID.AbsoluteModelName,
                                                       OID.SystemFirmwareVersion,
                                                       OID.SerialNumber,
                                                       OID.WifiCapable1,
                                                       OID.WifiCapable2
                                                    };
        public DeviceInfo(Hashtable targetInfo)
        {
            this.targetInfo = targetInfo;
            // The adaptor is taken from the shared AdaptorFactory under the key Snmp and cast to
            // SnmpAdaptor, so every query of this instance goes through it.
            this.adaptor = (SnmpAdaptor)adaptorFactory.GetAdaptor("Snmp");
        }
        public string GetSerialNumber()
        {
            return GetOIDValue(OID.SerialNumber);
        }

        public string GetModelName()
        {
            return GetOIDValue(OID.ModelName);
        }

        public string GetHostName()
        {
            return GetOIDValue(OID.HostName);
        }

        /// <summary>
        /// Sends a single get for oid and returns the first value of the reply converted to text.
        /// </summary>
        private string GetOIDValue(String oid)
        {
            SnmpTarget snmpTarget = new SnmpTarget(this.targetInfo);
            SnmpData snmpData = this.adaptor.SendGet(snmpTarget, oid);
            return snmpData.ToValue(0).ToString();
        }

        /*
		 #1 If Target is MFP --> return true
         #2 If Target is not a MFP --> return false
         #3 If request-time-out or does not return InterfaceTable oid values  --> return false
         *
         * Also checks whether an ethernet or wifi interface is up.
		 */
        public bool IsActiveMFP()
        {
            // Starts true and is only ever cleared: by the enhanced WSD check, by a failed final
            // printer query, or by finding no eth or wlan interface.
            bool deviceAvailable = true;

            SnmpTarget snmpTarget = new SnmpTarget(this.targetInfo);
            // The retry loop below is a do-while, so it runs Retry passes when Retry is positive
            // and one pass otherwise; with Retry = 3 the printer query is sent three times even if
            // the first succeeds, and the reply of the last pass decides the result.
            int currentRetryCount = snmpTarget.Retry;
            SnmpData snmpData = null;
            int index = 0;
            bool activeInterface = false;
            // Starting OID of the interface walk; it is not reset between retry passes, so a later
            // pass continues from the last description that matched neither eth nor wlan.
            string ifDescr = OID.NetworkName;

            do
            {
                snmpData = this.adaptor.SendGet(snmpTarget, this.JalrovikPrinterMFP);

                if (snmpData.ErrorStatus == 0 && snmpData.OpStatus == 0)
                {
                    //check if machine is in elite mode                 
                    SnmpData enhancedWSDData = this.adaptor.SendGet(snmpTarget, OID.EnhancedWSDEnable);

                    // A reply of 4 marks the device unavailable and leaves the retry loop at once;
                    // a failed or non-numeric reply leaves the device available and the interface
                    // walk goes on.
                    if (enhancedWSDData.ErrorStatus == 0 && enhancedWSDData.OpStatus == 0)
                    {
                        int value = 0;
                        if (Int32.TryParse(enhancedWSDData.ToValue(0).ToString(), out value))
                        {
                            int trueValue = 4;
                            if (value == trueValue)
                            {
                                deviceAvailable = false;
                                break;
                            }
                        }
                    }

                    // Up to five GetNext steps per pass; each step starts from the OID returned by
                    // the previous non-matching step, so the walk moves forward one row at a time.
                    index = 0;
                    //Loop through interface table to check if ethernet or wifi interface is up and return True (SendGetNext() will not return outside of Interface table values)
                    do
                    {
                        SnmpData interfaceData = this.adaptor.SendGetNext(snmpTarget, ifDescr);

                        // A failed step leaves ifDescr unchanged, so the next step asks for the
                        // same position again, and it still counts toward the five.
                        if (interfaceData.ErrorStatus == 0 && interfaceData.OpStatus == 0)
                        {
                            // A plain substring test on the returned value, so any description
                            // containing eth or wlan counts, for example eth0 or wlan1.
                            if (interfaceData.ToValue(0).ToString().Contains("eth") || interfaceData.ToValue(0).ToString().Contains("wlan"))
                            {
                                activeInterface = true;
                                break;
                            }
                            else
                                ifDescr = interfaceData.GetOid(0);
                        }
                        index++;
                    } while (index < 5);
                }

                currentRetryCount--;

            } while (currentRetryCount > 0);

            // Only the last pass's printer query counts here; an earlier success does not outweigh
            // a final failure.
            if (snmpData.ErrorStatus != 0 || snmpData.OpStatus != 0)
            {
                deviceAvailable = false;
            }

            if (activeInterface == false)
            {
                deviceAvailable = false;
            }


            return deviceAvailable;
        }
    }


    /// <summary>
    /// Runs one discovery session: construction starts it, Cancel or the timer ends it, and the two
    /// events report devices and completion. An instance is single use, since isCancelled is never
    /// cleared once Cancel sets it.
    /// </summary>
    public class Discoverer : ObservableObject
    {
        #region EVENTS
        public event EventHandler<FoundEventArgs> AgentFound;

        public delegate void ChangedEventHandler(object sender, EventArgs e);
        public event ChangedEventHandler DiscoverComplete;

        #endregion

        #region "Properties"
        public ObservableCollection<Models.Device> wifiDevices;

        /// <summary>
        /// Polls once a second and is started only after every discovery has been launched.
        /// </summary>
        private System.Timers.Timer timer = null;
        private int elapsedTime = 0;
        /// <summary>
        /// Set once by Cancel under the backgroundWorkerCancel lock; it stops a second cancel and
        /// keeps discoveries from starting after a cancel.
        /// </summary>
        private bool isCancelled = false;
        private bool isDiscoveryActive;
        private Fenvevo.Device.Applications.AddDeviceWizard.DiscoveryParameters parameters = null;

        private BackgroundWorker worker = null;
        private BackgroundWorker backgroundWorkerCancel = null;

        public bool IsDiscoveryActive
        {
            get { return this.isDiscoveryActive; }
            set
            {
                this.isDiscoveryActive = value;
                OnPropertyChanged("IsDiscoveryActive");
            }
        }

        private SnmpDiscovery discovery = null;

        /// <summary>
        /// One cloned parameter table per network, range or host to scan, filled by the prepare
        /// worker and read when that worker completes.
        /// </summary>
        private readonly List<Hashtable> discoveries = new List<Hashtable>();
        /// <summary>
        /// Ids returned by StartNetworkDiscovery, polled by timer_tick and stopped by the cancel
        /// worker.
        /// </summary>
        private readonly List<String> discoveriesInProgress = new List<String>();
        /// <summary>
        /// Serial numbers already reported, so a device seen through several networks or addresses
        /// raises AgentFound only once.
        /// </summary>
        private readonly List<String> submittedSerialNumbers = new List<String>();
        /// <summary>
        /// Target-info tables of reported devices, searched by address in IsDeviceAvailable.
        /// </summary>
        private readonly List<Hashtable> submittedTargets = new List<Hashtable>();

        private LoggerService Log;

        #endregion



        /// <summary>
        /// Wires both workers and the timer, then starts the prepare worker, so discovery begins
        /// during construction; devices are only reported after that worker completes and the runs
        /// are started.
        /// </summary>
        public Discoverer(Fenvevo.Device.Applications.AddDeviceWizard.DiscoveryParameters parameters)
        {
            Log = new LoggerService(typeof(Discoverer));

            this.parameters = parameters;
            this.elapsedTime = 0;
            this.isCancelled = false;
            this.IsDiscoveryActive = true;

            this.wifiDevices = new ObservableCollection<Models.Device>();
            this.discovery = null;

            this.worker = new BackgroundWorker();
            this.worker.DoWork += this.backgroundWorkerPrepare_DoWork;
            this.worker.RunWorkerCompleted += this.worker_RunWorkerCompleted;

            this.backgroundWorkerCancel = new BackgroundWorker();
            this.backgroundWorkerCancel.DoWork += this.backgroundWorkerCancel_DoWork;
            this.backgroundWorkerCancel.RunWorkerCompleted += this.backgroundWorkerCancel_RunWorkerCompleted;

            this.timer = new System.Timers.Timer();
            this.timer.Elapsed += new System.Timers.ElapsedEventHandler(timer_tick);
            this.timer.Interval = 1000; // 1 second

            this.worker.RunWorkerAsync();
        }

        #region ASYNCHRONOUS DISCOVERY
        /// <summary>
        /// Runs on a worker thread and only fills discoveries; starting the runs happens in
        /// worker_RunWorkerCompleted. A mode outside the three cases leaves discoveries empty, so
        /// the first timer tick finds nothing active and ends the session.
        /// </summary>
        private void backgroundWorkerPrepare_DoWork(object sender, DoWorkEventArgs e)
        {
            // prepare parameters for snmp discovery instance
            Hashtable table = this.DefineParameters();

            this.discoveries.Clear();

            switch (parameters.Mode)
            {
                case DiscoveryMode.DIMODE_LOCAL:
                    {
                        // For LNM_IPV4_AND_IPV6 both blocks run, adding the IPv4 subnet tables
                        // first and the IPv6 group tables after them.
                        if (parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV4) || parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV4_AND_IPV6))
                        {
                            IPV4Local(table);
                        }
                        if (parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV6) || parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV4_AND_IPV6))
                        {
                            IPv6Local(table);
                        }
                        break;
                    }
                case DiscoveryMode.DIMODE_BY_ADDRESS:
                    {
                        ByAddressDiscovery(table);
                        break;
                    }
                case DiscoveryMode.DIMODE_BY_RANGE:
                    {
                        ByRangeDiscovery(table);
                        break;
                    }
            }
        }
        #endregion

        /// <summary>
        /// Holding the backgroundWorkerCancel lock makes this and Cancel exclusive: a Cancel during
        /// preparation makes this return before anything starts, and a Cancel arriving now waits
        /// until every run is started and the timer is running, then stops them.
        /// </summary>
        private void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (this.backgroundWorkerCancel)
            {
                // discovery cancelled while it was being prepared
                if (this.isCancelled)
                    return;

                //Register event handler before starting discovery

                EventManagerFactory.GetEventManager().AddHandler("NEW_DEVICE_DEVENT", new GlobalEventHandler(this.HandleNewDeviceEvent));

                // now start discovery
                this.discovery = new SnmpDiscovery();

                // A table rejected with ArgumentException is skipped and gets no id, so it is
                // neither polled nor stopped; the IPv6 flag passed with each table comes from
                // LocalMode in every mode, including by address and by range.
                foreach (Hashtable table in this.discoveries)
                {
                    try
                    {
                        this.discoveriesInProgress.Add(this.discovery.StartNetworkDiscovery(table, parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV6) || parameters.LocalMode.Equals(LocalNetworkMode.LNM_IPV4_AND_IPV6)));
                    }
                    catch (ArgumentException)
                    {
                    }
                }

                // monitor completion only once all discoveries are registered
                this.timer.Start();
            }
        }

        /// <summary>
        /// Handles each NEW_DEVICE_DEVENT from the event manager; events without a target-info
        /// table holding an address string are ignored.
        /// </summary>
        private void HandleNewDeviceEvent(object sender, GlobalEventArgs e)
        {
            if (e != null && e.GetProperties() != null)
            {
                // check whether event was initiated by our discovery process
                Hashtable info = e.GetProperties()["target-info"] as Hashtable;

                if (info != null)
                {
                    string ip = info["address"] as string;

                    if (ip != null)
                    {
                        // The lock serializes device checks with each other and with the
                        // DiscoverComplete raise, so two events for the same device cannot both
                        // pass the serial-number test.
                        lock (this)
                        {
                            DeviceInfo deviceInfo = new DeviceInfo(info);

                            // The serial is read first and the && short-circuits, so a device
                            // already reported is skipped without the longer IsActiveMFP probe.
                            string sn = deviceInfo.GetSerialNumber();

                            if (!(submittedSerialNumbers.Contains(sn)) && deviceInfo.IsActiveMFP())
                            {
                                submittedSerialNumbers.Add(sn);
                                submittedTargets.Add(info);

                                Log.Info("Found Wi-Fi Capable Jalrovik Device: " + ip);

                                // Model and host name cost two more SNMP gets and are read only
                                // after the device is accepted.
                                OnAgentFound(ip, deviceInfo.GetModelName(), deviceInfo.GetHostName());
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Copies the wizard's settings into the keys the SNMP discovery reads; every per-network
        /// table is a shallow clone of this one.
        /// </summary>
        private Hashtable DefineParameters()
        {
            Hashtable table = new Hashtable();
            table.Add("snmp-discovery:domain-name", this.parameters.DomainName);

            table.Add("snmp-discovery:command-center-password", this.parameters.CommandCenterPassword);
            table.Add("snmp-discovery:device-user-login", this.parameters.UserListLogin);
            table.Add("snmp-discovery:device-user-password", this.parameters.UserListPassword);
            table.Add("snmp-discovery:tcp-port", this.parameters.TcpPort);
            table.Add("snmp-discovery:auth-mode", this.parameters.AuthMode.ToString());
            table.Add("snmp-discovery:soap-is-use-ssl", this.parameters.IsUseSSL.ToString());

            table.Add("snmp-discovery:snmp-version", (int)this.parameters.SnmpVersion);
            // Scaled down by 1000, so a SnmpTimeout of 5000 is stored as 5.
            table.Add("snmp-discovery:snmp-timeout", this.parameters.SnmpTimeout / 1000);
            table.Add("snmp-discovery:snmp-retry", this.parameters.SnmpRetries);
            table.Add("snmp-discovery:snmp-readcomm", this.parameters.ReadCommunity);
            table.Add("snmp-discovery:snmp-v3-usr", this.parameters.UserName);
            table.Add("snmp-discovery:snmp-v3-pwd", this.parameters.Password);

            // Encryption counts only together with authentication: encryption without
            // authentication falls through to NOAUTH_NOPRIV.
            if (this.parameters.EncryptionEnabled && this.parameters.AuthenticationEnabled)
                table.Add("snmp-discovery:snmp-v3-level", SnmpWrapper.SecLevel.AUTH_PRIV);
            else if (this.parameters.AuthenticationEnabled)
                table.Add("snmp-discovery:snmp-v3-level", SnmpWrapper.SecLevel.AUTH_NOPRIV);
            else
                table.Add("snmp-discovery:snmp-v3-level", SnmpWrapper.SecLevel.NOAUTH_NOPRIV);

            table.Add("snmp-discovery:snmp-v3-encryption", (int)this.parameters.EncryptionMode);
            table.Add("snmp-discovery:snmp-v3-hash", (int)this.parameters.AuthenticationMethod);

            return table;
        }

        /// <summary>
        /// Adds one table per IPv4 address that has a mask, on each interface that is up and not
        /// loopback, so each run is given that local address and its mask.
        /// </summary>
        private void IPV4Local(Hashtable table)
        {
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in nics)
            {
                Log.Info(string.Format("IPV4Local() NetworkInterface [Name {0}] [Description: {1}] [OperationalStatus: {2}] [NetworkInterfaceType: {3}]", nic.Name, nic.Description, nic.OperationalStatus.ToString(), nic.NetworkInterfaceType.ToString()));

                if((nic.OperationalStatus != OperationalStatus.Up) || (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback))
                {
                    Log.Info(string.Format("IPV4Local() > NetworkInterface [Name {0}] is not active.", nic.Name));
                    continue;
                }

                UnicastIPAddressInformationCollection nic_address = nic.GetIPProperties().UnicastAddresses;
                foreach (UnicastIPAddressInformation uipi in nic_address)
                {
                    if (uipi.Address.AddressFamily.Equals(System.Net.Sockets.AddressFamily.InterNetwork) && uipi.IPv4Mask != null)
                    {
                        if ((nic.NetworkInterfaceType == NetworkInterfaceType.Loopback) && (uipi.IPv4Mask.Equals(IPAddress.Parse("255.0.0.0"))))
                            continue;

                        Log.Info(string.Format("IPV4Local() UnicastIPAddress [Address: {0}] [IPv4Mask: {1}]", uipi.Address.ToString(),uipi.IPv4Mask.ToString()));

                        // Cloning keeps per-network keys out of the shared base table;
                        // Hashtable.Add throws on a duplicate key, so reusing one table for two
                        // networks would fail.
                        Hashtable networkTable = (Hashtable)table.Clone();
                        networkTable.Add("snmp-discovery:network-address", uipi.Address.ToString());
                        networkTable.Add("snmp-discovery:netmask", uipi.IPv4Mask.ToString());
                        this.discoveries.Add(networkTable);
                    }
                }
            }
        }

        private void IPv6Local(Hashtable table)
        {
            Hashtable networkTable = (Hashtable)table.Clone();
            networkTable.Add("snmp-discovery:network-address", "ff01::1");
            networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
            this.discoveries.Add(networkTable);

            networkTable = (Hashtable)table.Clone();
            networkTable.Add("snmp-discovery:network-address", "ff02::1");
            networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
            this.discoveries.Add(networkTable);

            networkTable = (Hashtable)table.Clone();
            networkTable.Add("snmp-discovery:network-address", "ff05::1");
            networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
            this.discoveries.Add(networkTable);

            networkTable = (Hashtable)table.Clone();
            networkTable.Add("snmp-discovery:network-address", "ff08::1");
            networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
            this.discoveries.Add(networkTable);

            // The zone is the interface's IPv6 index, e.g. index 12 gives ff02::1%12; an exception
            // for one interface is logged and the remaining interfaces still get their tables.
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();
            foreach (NetworkInterface nic in nics)
            {
                try
                {
                    if (nic.NetworkInterfaceType != NetworkInterfaceType.Ethernet)
                        continue;

                    int index = nic.GetIPProperties().GetIPv6Properties().Index;

                    Log.Info("IPv6Local() index " + index.ToString());

                    networkTable = (Hashtable)table.Clone();
                    networkTable.Add("snmp-discovery:network-address", "ff01::1%" + index);
                    networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
                    this.discoveries.Add(networkTable);

                    networkTable = (Hashtable)table.Clone();
                    networkTable.Add("snmp-discovery:network-address", "ff02::1%" + index);
                    networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
                    this.discoveries.Add(networkTable);

                    networkTable = (Hashtable)table.Clone();
                    networkTable.Add("snmp-discovery:network-address", "ff05::1%" + index);
                    networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
                    this.discoveries.Add(networkTable);

                    networkTable = (Hashtable)table.Clone();
                    networkTable.Add("snmp-discovery:network-address", "ff08::1%" + index);
                    networkTable.Add("snmp-discovery:netmask", "0.0.0.0");
                    this.discoveries.Add(networkTable);
                }
                catch (Exception e)
                {
                    Log.Error("IPv6Local() Exception", e);
                }
            }
        }

        private void ByAddressDiscovery(Hashtable table)
        {
            foreach (String address in this.parameters.Addresses)
            {
                IPAddress ip;

                if (IPAddress.TryParse(address, out ip))
                {
                    Log.Info("Address is IP: " + address);

                    Hashtable networkTable = (Hashtable)table.Clone();
                    networkTable.Add("snmp-discovery:network-address", address);
                    networkTable.Add("snmp-discovery:netmask", "255.255.255.255");
                    this.discoveries.Add(networkTable);

                }
                else
                {
                    Log.Info("Address is hostname: " + address);

                    List<String> ips = null;

                    // With a domain name set, the name is first tried fully qualified, e.g.
                    // printer1 with domain example.com resolves printer1.example.com; only when
                    // that yields nothing is the bare name resolved. A name that resolves to no
                    // address adds no table.
                    if (this.parameters.DomainName != null && this.parameters.DomainName.Length > 0)
                        ips = new List<String>(Fenvevo.Core.Adaptors.Dns.Dns.Resolve(address + "." + this.parameters.DomainName));

                    if (ips == null || ips.Count <= 0)
                        ips = new List<String>(Fenvevo.Core.Adaptors.Dns.Dns.Resolve(address));

                    Log.Info("Resolving Addresses");

                    foreach (string resolvedAddress in ips)
                    {
                        Log.Info("Resolved Address: " + resolvedAddress);

                        Hashtable netTable = (Hashtable)table.Clone();
                        netTable.Add("snmp-discovery:network-address", resolvedAddress);
                        netTable.Add("snmp-discovery:netmask", "255.255.255.255");
                        this.discoveries.Add(netTable);
                    }
                }
            }
        }

        private void ByRangeDiscovery(Hashtable table)
        {
            foreach (IPRange range in this.parameters.Ranges)
            {
                Hashtable networkTable = (Hashtable)table.Clone();
                string networkId = "NET_" + range.FirstIP + "-" + range.LastIP;
                networkTable.Add("snmp-discovery:network-id", networkId);
                networkTable.Add("snmp-discovery:range-start", range.FirstIP);
                networkTable.Add("snmp-discovery:range-end", range.LastIP);

                this.discoveries.Add(networkTable);
            }
        }


        /// <summary>
        /// Probes a reported device again by address and passes the new DeviceInfo back through
        /// deviceInfo; only targets in submittedTargets are searched, and the first address match
        /// wins.
        /// </summary>
        public bool IsDeviceAvailable(String ip, ref DeviceInfo deviceInfo)
        {
            Hashtable target = null;

            foreach (Hashtable table in this.submittedTargets)
            {
                String address = table["address"] as String;

                if (address == ip)
                {
                    target = table;
                    break;
                }
            }

            deviceInfo = new DeviceInfo(target);

            return deviceInfo.IsActiveMFP();
        }
        /// <summary>
        /// Called from HandleNewDeviceEvent while its lock is held, so subscribers run on the
        /// thread that delivered the device event and inside that lock.
        /// </summary>
        public void OnAgentFound(String ip, String modelname, String hostname)
        {
            this.AgentFound(this, new FoundEventArgs(ip, modelname, hostname));
        }
        #region COMPLETION OF SNMP DISCOVERY / TIMEOUT MONITORING
        /// <summary>
        /// Runs on a timer thread each second; when no started run reports itself active, including
        /// when none was started, it calls Cancel, which ends the session normally.
        /// </summary>
        private void timer_tick(object sender, EventArgs e)
        {
            this.elapsedTime++;

            // if all parallel discoveries are completed --> stop
            bool anyActive = false;

            foreach (String id in this.discoveriesInProgress)
            {
                if (this.discovery.IsDiscoveryActive(id))
                    anyActive = true;
            }

            if (anyActive == false)
                this.Cancel();
        }

        
        /// <summary>
        /// Ends the session whether called by a user or by timer_tick; only the first call gets
        /// past the flag. The flag is set under the lock shared with worker_RunWorkerCompleted,
        /// while handler removal, timer stop and the cancel worker run outside it.
        /// </summary>
        public void Cancel()
        {
            lock (this.backgroundWorkerCancel)
            {
                if (this.isCancelled)
                    return;

                this.isCancelled = true;
            }

            // Removes the handler registered in worker_RunWorkerCompleted, passing a new delegate
            // for the same method.
            EventManagerFactory.GetEventManager().RemoveHandler("NEW_DEVICE_DEVENT", new GlobalEventHandler(this.HandleNewDeviceEvent));

            // if user cancelled (or project was closed) during discovery, cancel everything
            this.IsDiscoveryActive = false;
            this.timer.Stop();

            // start asynchronous canceling!
            this.backgroundWorkerCancel.RunWorkerAsync();
        }


        /// <summary>
        /// Stops each recorded run on a worker thread; after a cancel during preparation the list
        /// is empty and nothing is stopped.
        /// </summary>
        private void backgroundWorkerCancel_DoWork(object sender, DoWorkEventArgs e)
        {
            foreach (String id in this.discoveriesInProgress)
            {
                this.discovery.StopNetworkDiscovery(id);
            }
        }

        /// <summary>
        /// Raised after every stop has been requested; taking the same lock as HandleNewDeviceEvent
        /// means a device check already in progress finishes before DiscoverComplete is raised.
        /// </summary>
        private void backgroundWorkerCancel_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lock (this)
            {
                if (this.DiscoverComplete != null)
                {
                    Log.Info("DeviceDiscoveryComplete...");
                    this.DiscoverComplete(this, EventArgs.Empty);
                }
            }
        }
        #endregion
    }
}
