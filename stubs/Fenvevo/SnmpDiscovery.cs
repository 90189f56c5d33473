// Stand-in for the Fenvevo SDK's SNMP discovery (Fenvevo.Device.Services.SnmpDiscovery), which no registry serves.
// It queries every address of a request (one address, a netmask's hosts, or a range) with an SNMP get of sysDescr
// and raises NEW_DEVICE_DEVENT, with the "target-info" of the address, for each one that answers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Fenvevo.Core.Services.Messaging;

namespace Fenvevo.Device.Services.SnmpDiscovery
{
    public class SnmpDiscovery
    {
        private const string Prefix = "snmp-discovery:";
        private const int MaxAddresses = 65536;
        private static int counter;
        private readonly HashSet<string> active = new HashSet<string>();

        public string StartNetworkDiscovery(Hashtable parameters, bool useIPv6)
        {
            List<IPAddress> addresses = Addresses(parameters);
            string id = (parameters[Prefix + "network-id"] ?? parameters[Prefix + "network-address"]) + "#" + Interlocked.Increment(ref counter);
            lock (active)
            {
                active.Add(id);
            }
            new Thread(() => Run(id, addresses, parameters)) { IsBackground = true }.Start();
            return id;
        }

        public bool IsDiscoveryActive(string id)
        {
            lock (active)
            {
                return active.Contains(id);
            }
        }

        public void StopNetworkDiscovery(string id)
        {
            lock (active)
            {
                active.Remove(id);
            }
        }

        private void Run(string id, List<IPAddress> addresses, Hashtable parameters)
        {
            SnmpAdaptor adaptor = (SnmpAdaptor)AdaptorFactory.Instance.GetAdaptor("Snmp");
            Parallel.ForEach(addresses, new ParallelOptions { MaxDegreeOfParallelism = 8 }, address =>
            {
                if (!IsDiscoveryActive(id))
                {
                    return;
                }
                Hashtable info = new Hashtable { { "address", address.ToString() } };
                foreach (DictionaryEntry entry in parameters)
                {
                    string key = (string)entry.Key;
                    if (key.StartsWith(Prefix + "snmp-"))
                    {
                        info[key.Substring(Prefix.Length)] = entry.Value;
                    }
                }
                SnmpData data = adaptor.SendGet(new SnmpTarget(info), "1.3.6.1.2.1.1.1.0");
                if (data.OpStatus == 0 && data.ErrorStatus == 0 && IsDiscoveryActive(id))
                {
                    EventManagerFactory.GetEventManager().RaiseEvent("NEW_DEVICE_DEVENT", this, new GlobalEventArgs(new Hashtable { { "target-info", info } }));
                }
            });
            StopNetworkDiscovery(id);
        }

        private static List<IPAddress> Addresses(Hashtable parameters)
        {
            IPAddress first, last, mask;
            if (parameters.ContainsKey(Prefix + "range-start"))
            {
                if (!IPAddress.TryParse(parameters[Prefix + "range-start"] as string, out first) || !IPAddress.TryParse(parameters[Prefix + "range-end"] as string, out last))
                {
                    throw new ArgumentException("Invalid address range");
                }
            }
            else if (IPAddress.TryParse(parameters[Prefix + "network-address"] as string, out first) && IPAddress.TryParse(parameters[Prefix + "netmask"] as string, out mask))
            {
                last = first;
                byte[] maskBytes = mask.GetAddressBytes();
                if (first.AddressFamily == mask.AddressFamily && maskBytes.Any(b => b != 255))
                {
                    byte[] address = first.GetAddressBytes();
                    byte[] low = address.Select((b, i) => (byte)(b & maskBytes[i])).ToArray();
                    byte[] high = address.Select((b, i) => (byte)(b | ~maskBytes[i])).ToArray();
                    first = new IPAddress(Next(low));
                    last = new IPAddress(Next(high, -1));
                }
            }
            else
            {
                throw new ArgumentException("No address to discover");
            }

            List<IPAddress> result = new List<IPAddress>();
            byte[] current = first.GetAddressBytes();
            byte[] end = last.GetAddressBytes();
            while (result.Count < MaxAddresses && Compare(current, end) <= 0)
            {
                result.Add(current.Length == 16 ? new IPAddress(current, first.ScopeId) : new IPAddress(current));
                current = Next(current);
            }
            return result;
        }

        private static byte[] Next(byte[] address, int step = 1)
        {
            byte[] next = (byte[])address.Clone();
            for (int i = next.Length - 1; i >= 0; i--)
            {
                next[i] = (byte)(next[i] + step);
                if (next[i] != (step > 0 ? 0 : 255))
                {
                    break;
                }
            }
            return next;
        }

        private static int Compare(byte[] a, byte[] b)
        {
            for (int i = 0; i < a.Length; i++)
            {
                if (a[i] != b[i])
                {
                    return a[i].CompareTo(b[i]);
                }
            }
            return a.Length.CompareTo(b.Length);
        }
    }
}
