/*
 * Checks and formats address text. CheckIsIP accepts strict dotted IPv4, or an IPv6 address for
 * any text that contains a colon. WrapIP puts IPv6 in brackets, as DeviceController does before it
 * builds the web service address.
 */
using System;
using System.Net;
using System.Net.Sockets;

namespace Jalrovik.CSharp.Common.Helpers
{
    public static class IPAddressValidator
    {
        /// <summary>
        /// True for a dotted IPv4 address (four numbers 0-255) or an IPv6 address.
        /// </summary>
        public static bool CheckIsIP(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return false;
            }

            IPAddress address;

            if (text.Contains(":"))
            {
                return IPAddress.TryParse(text, out address) && address.AddressFamily == AddressFamily.InterNetworkV6;
            }

            string[] parts = text.Split('.');

            if (parts.Length != 4)
            {
                return false;
            }

            foreach (string part in parts)
            {
                int value;

                if (part.Length == 0 || part.Length > 3 || !Int32.TryParse(part, System.Globalization.NumberStyles.None, null, out value) || value > 255)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The address as a URL takes it: an IPv6 address in brackets.
        /// </summary>
        public static string WrapIP(string ip)
        {
            IPAddress address;

            // "fe80::1" becomes "[fe80::1]"; IPv4, unparseable or already bracketed text comes
            // back unchanged.
            if (!String.IsNullOrEmpty(ip) && !ip.StartsWith("[") && IPAddress.TryParse(ip, out address) && address.AddressFamily == AddressFamily.InterNetworkV6)
            {
                return "[" + ip + "]";
            }

            return ip;
        }
    }
}
