/*
 * Sorts list rows by an IP address column so that IPv4 addresses order by number, not text.
 * Compare reads the address text from either a device or an address range, depending on which Set
 * method was called last. When both values are IPv4, it compares them octet by octet as integers.
 * Otherwise it compares the upper-cased text. The direction given to the constructor is fixed for
 * the instance, and the descending path reverses the sign of each non-zero result.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Net;

namespace Jalrovik.CSharp.Common.Helpers
{

    public class Sort : IComparer
    {
        private ListSortDirection direction;
        /// <summary>
        /// Compare mode flag. SetIsDevice and SetIsNetworkSegment each switch the other flag off,
        /// so at most one mode is active at a time.
        /// </summary>
        private bool isDevice = false;
        private bool isNetworkSegment = false;
        /// <summary>
        /// Only read in range mode: true sorts on each range's first address, false on its last.
        /// </summary>
        private bool isStartingIPColumn = false;

        public Sort(ListSortDirection direction)
        {
            this.direction = direction;
        }

        public void SetIsDevice()
        {
            this.isDevice = true;
            this.isNetworkSegment = false;
        }

        public void SetIsNetworkSegment(bool isStartingIPColumn)
        {
            this.isNetworkSegment = true;
            this.isDevice = false;
            this.isStartingIPColumn = isStartingIPColumn;
        }

        /// <summary>
        /// Casts both arguments to the type that matches the current mode, so every item in the
        /// sorted view must be of that type.
        /// </summary>
        public int Compare(object x, object y)
        {
            char[] splitCharacter = new char[] { '.' };
            string lhs = null;
            string rhs = null;
            int result = 0;


            if (isDevice)
            {
                lhs = ((Models.Device)x).IP;
                rhs = ((Models.Device)y).IP;

            }
            else if(isNetworkSegment)
            {
                if (isStartingIPColumn)
                {
                    lhs = ((Fenvevo.Device.Applications.AddDeviceWizard.IPRange)x).FirstIP.ToString();
                    rhs = ((Fenvevo.Device.Applications.AddDeviceWizard.IPRange)y).FirstIP.ToString();
                }
                else 
                {
                    lhs = ((Fenvevo.Device.Applications.AddDeviceWizard.IPRange)x).LastIP.ToString();
                    rhs = ((Fenvevo.Device.Applications.AddDeviceWizard.IPRange)y).LastIP.ToString();
                }

            }

            if (IPAddress.Parse(lhs).AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork
                && IPAddress.Parse(rhs).AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork)
            {
                string[] lhsSplit = lhs.Split(splitCharacter);
                string[] rhsSplit = rhs.Split(splitCharacter);
                result = StartSorting(lhsSplit, rhsSplit);
            }
            else
            {
                // IPv6 values, or a mix of IPv4 and IPv6, fall back to culture-aware text
                // comparison after upper-casing, so "fe80::1" and "FE80::1" compare equal.
                result = StartSorting(lhs.ToUpper(), rhs.ToUpper());
                
            }
            return result;
        }

        /// <summary>
        /// sorts list collections where string is an IP
        /// </summary>
        
        public int StartSorting(string[] str1, string[] str2)
        {
            // Loops over the first array's length, and the first differing octet decides the
            // result. Equal octets all the way through return 0 in either direction.
            for (int i = 0; i < str1.Length; i++)
            {
                int octet1 = int.Parse(str1[i]);
                int octet2 = int.Parse(str2[i]);
                int result = octet1.CompareTo(octet2);
                if (this.direction == ListSortDirection.Ascending)
                {
                    if (result != 0)
                    {
                        return result;
                    }
                }
                else
                {
                    // Descending reverses the result: with 9 against 10, CompareTo gives -1 and
                    // this returns 1, so the larger address sorts first.
                    if (result != 0)
                    {
                        if (result == 1)
                        {
                            return -1;
                        }
                        else
                        {
                            return 1;
                        }
                    }
                }
            }
            return 0;
        }

        /// <summary>
        /// sorts list collections where string is not an IP
        /// </summary>

        public int StartSorting(string str1, string str2)
        {
            // Same direction handling as the octet overload, applied to a single text comparison.
            int result = str1.CompareTo(str2);
            if (this.direction == ListSortDirection.Ascending)
            {
                if (result != 0)
                {
                    return result;
                }
            }
            else
            {
                if (result != 0)
                {
                    if (result == 1)
                    {
                        return -1;
                    }
                    else
                    {
                        return 1;
                    }
                }
            }

            return 0;
        }
    }
}
