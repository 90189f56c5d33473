// Stand-in for the Fenvevo SDK's name helpers (Fenvevo.Core.Common.Util, Fenvevo.Core.Adaptors.Dns),
// which no registry serves; handed on to System.Uri and System.Net.Dns.
using System;
using System.Linq;
using System.Net.Sockets;

namespace Fenvevo.Core.Common.Util
{
    public static class NetUtil
    {
        public static bool ValidateHostName(string hostName)
        {
            return Uri.CheckHostName(hostName) == UriHostNameType.Dns;
        }
    }
}

namespace Fenvevo.Core.Adaptors.Dns
{
    public static class Dns
    {
        public static string[] Resolve(string hostName)
        {
            try
            {
                return System.Net.Dns.GetHostAddresses(hostName).Select(a => a.ToString()).ToArray();
            }
            catch (SocketException)
            {
                return new string[0];
            }
        }
    }
}
