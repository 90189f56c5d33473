/*
 * Wraps the Native Wi-Fi API of wlanapi.dll. A WlanClient opens one client handle and lists its
 * wireless interfaces, and each WlanInterface uses that shared handle to read the visible networks
 * or the current connection. The structs mirror the native layouts field by field, so
 * Marshal.PtrToStructure can copy them out of memory the API allocates. Every native call goes
 * through ThrowIfFailed, which turns a nonzero result into a Win32Exception. Each list or buffer
 * the API returns is freed with WlanFreeMemory right after it is copied, so callers only hold
 * managed copies.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace Jalrovik.CSharp.Common.Helpers
{
    /// <summary>
    /// Native Wi-Fi (wlanapi.dll) types and functions: the members the Wi-Fi Setup Tool reads.
    /// </summary>
    public static class Wlan
    {
        #region Types
        /// <summary>
        /// The uint base keeps the enum the same 4-byte size as the native field it is marshaled
        /// from, and a value not listed here still arrives as a plain number.
        /// </summary>
        public enum Dot11AuthAlgorithm : uint
        {
            Open80211 = 1,
            WPA = 3,
            WPAPSK = 4,
            RSNA = 6,
            RSNA_PSK = 7
        }

        /// <summary>
        /// Also 4 bytes wide; DeviceController.GetSecurityType picks the device's security type
        /// mostly from these values.
        /// </summary>
        public enum Dot11CipherAlgorithm : uint
        {
            None = 0x00,
            TKIP = 0x02,
            CCMP = 0x04,
            UseGroup = 0x100,
            WEP = 0x101
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct Dot11Ssid
        {
            /// <summary>
            /// Tells how many of the 32 SSID bytes are used; the rest of the array is padding.
            /// </summary>
            public uint SSIDLength;
            /// <summary>
            /// A fixed inline array, so the marshaled size of every struct containing it stays
            /// constant.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 32)]
            public byte[] SSID;
        }

        /// <summary>
        /// With the Unicode CharSet, each ByValTStr field is 256 UTF-16 chars (512 bytes) inline,
        /// matching the native wide-char layout.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WlanAvailableNetwork
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string profileName;
            public Dot11Ssid dot11Ssid;
            public int dot11BssType;
            public uint numberOfBssids;
            /// <summary>
            /// Each bool marshals as a 4-byte Win32 BOOL by default, which keeps the offsets of the
            /// later fields in line with the native struct.
            /// </summary>
            public bool networkConnectable;
            public uint wlanNotConnectableReason;
            public uint numberOfPhyTypes;
            /// <summary>
            /// Always 8 slots; numberOfPhyTypes says how many of them are filled.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public int[] dot11PhyTypes;
            public bool morePhyTypes;
            public uint wlanSignalQuality;
            public bool securityEnabled;
            public Dot11AuthAlgorithm dot11DefaultAuthAlgorithm;
            public Dot11CipherAlgorithm dot11DefaultCipherAlgorithm;
            public uint flags;
            public uint reserved;
        }

        /// <summary>
        /// Nested inside WlanConnectionAttributes, so its fields are part of that struct's layout
        /// and cannot be reordered or removed.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct WlanAssociationAttributes
        {
            public Dot11Ssid dot11Ssid;
            public int dot11BssType;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] dot11Bssid;
            public int dot11PhyType;
            public uint dot11PhyIndex;
            public uint wlanSignalQuality;
            public uint rxRate;
            public uint txRate;
        }

        [StructLayout(LayoutKind.Sequential)]
        public struct WlanSecurityAttributes
        {
            public bool securityEnabled;
            public bool oneXEnabled;
            public Dot11AuthAlgorithm dot11AuthAlgorithm;
            public Dot11CipherAlgorithm dot11CipherAlgorithm;
        }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct WlanConnectionAttributes
        {
            public int isState;
            public int wlanConnectionMode;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string profileName;
            public WlanAssociationAttributes wlanAssociationAttributes;
            public WlanSecurityAttributes wlanSecurityAttributes;
        }

        /// <summary>
        /// Only interfaceGuid is read, by WlanClient.Interfaces; the other fields keep
        /// Marshal.SizeOf equal to the native item size that ReadList steps by.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        internal struct WlanInterfaceInfo
        {
            public Guid interfaceGuid;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string interfaceDescription;
            public int isState;
        }
        #endregion

        #region Functions
        //  wlan_intf_opcode_current_connection
        internal const int CurrentConnectionOpcode = 7;

        [DllImport("wlanapi.dll")]
        internal static extern int WlanOpenHandle(uint clientVersion, IntPtr reserved, out uint negotiatedVersion, out IntPtr clientHandle);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanCloseHandle(IntPtr clientHandle, IntPtr reserved);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanEnumInterfaces(IntPtr clientHandle, IntPtr reserved, out IntPtr interfaceList);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanGetAvailableNetworkList(IntPtr clientHandle, ref Guid interfaceGuid, int flags, IntPtr reserved, out IntPtr availableNetworkList);

        [DllImport("wlanapi.dll")]
        internal static extern int WlanQueryInterface(IntPtr clientHandle, ref Guid interfaceGuid, int opCode, IntPtr reserved, out int dataSize, out IntPtr data, out int opcodeValueType);

        /// <summary>
        /// ReadList and CurrentConnection call this after copying, so the native pointers are
        /// invalid afterwards.
        /// </summary>
        [DllImport("wlanapi.dll")]
        internal static extern void WlanFreeMemory(IntPtr memory);

        /// <summary>
        /// Zero is success; any other value becomes a Win32Exception whose NativeErrorCode is that
        /// value.
        /// </summary>
        internal static void ThrowIfFailed(int result)
        {
            if (result != 0)
            {
                throw new Win32Exception(result);
            }
        }

        //  Reads a WLAN_*_LIST: two DWORDs (number of items, index) then the items.
        internal static T[] ReadList<T>(IntPtr list)
        {
            try
            {
                // The first DWORD of the header is the item count; a count of zero yields an empty
                // array.
                int count = Marshal.ReadInt32(list);
                int size = Marshal.SizeOf(typeof(T));
                T[] items = new T[count];
                for (int i = 0; i < count; i++)
                {
                    // Items start after the 8-byte header, size bytes apart: for
                    // WlanInterfaceInfo, size is 16 + 512 + 4 = 532, so item 1 is read at offset 8
                    // + 532 = 540.
                    items[i] = (T)Marshal.PtrToStructure(new IntPtr(list.ToInt64() + 8 + i * size), typeof(T));
                }
                return items;
            }
            finally
            {
                // Runs whether marshaling succeeds or throws, so the list is released and the
                // pointer must not be used after this call.
                WlanFreeMemory(list);
            }
        }
        #endregion
    }

    /// <summary>
    /// A client of the Native Wi-Fi service and its wireless interfaces.
    /// </summary>
    public class WlanClient
    {
        /// <summary>
        /// Shared by every WlanInterface made from this client; it is opened once in the
        /// constructor and closed only by the finalizer.
        /// </summary>
        private readonly IntPtr clientHandle;

        public WlanClient()
        {
            uint negotiatedVersion;
            // A failed open throws before the constructor returns, so a WlanClient that is handed
            // out holds an open handle.
            Wlan.ThrowIfFailed(Wlan.WlanOpenHandle(2, IntPtr.Zero, out negotiatedVersion, out clientHandle));
        }

        ~WlanClient()
        {
            // Runs on garbage collection; there is no Dispose, so the handle stays open until the
            // client and every interface referring to it are unreachable.
            Wlan.WlanCloseHandle(clientHandle, IntPtr.Zero);
        }

        public WlanInterface[] Interfaces
        {
            get
            {
                IntPtr list;
                // Each read enumerates afresh and returns new WlanInterface objects; nothing is
                // cached between calls.
                Wlan.ThrowIfFailed(Wlan.WlanEnumInterfaces(clientHandle, IntPtr.Zero, out list));
                return Array.ConvertAll(Wlan.ReadList<Wlan.WlanInterfaceInfo>(list), info => new WlanInterface(this, info.interfaceGuid));
            }
        }

        public class WlanInterface
        {
            /// <summary>
            /// While this interface is reachable the client is too, so its finalizer cannot close
            /// the handle during use.
            /// </summary>
            private readonly WlanClient client;
            /// <summary>
            /// Not readonly because it is passed by ref to the native calls.
            /// </summary>
            private Guid interfaceGuid;

            internal WlanInterface(WlanClient client, Guid interfaceGuid)
            {
                this.client = client;
                this.interfaceGuid = interfaceGuid;
            }

            public Wlan.WlanAvailableNetwork[] GetAvailableNetworkList(int flags)
            {
                IntPtr list;
                // flags goes unchanged to the native call; ReadList copies out the whole list and
                // then frees it.
                Wlan.ThrowIfFailed(Wlan.WlanGetAvailableNetworkList(client.clientHandle, ref interfaceGuid, flags, IntPtr.Zero, out list));
                return Wlan.ReadList<Wlan.WlanAvailableNetwork>(list);
            }

            //  Throws Win32Exception when the interface is not connected.
            public Wlan.WlanConnectionAttributes CurrentConnection
            {
                get
                {
                    int size, valueType;
                    IntPtr data;
                    // On failure ThrowIfFailed throws before the try, so no buffer is freed on
                    // that path.
                    Wlan.ThrowIfFailed(Wlan.WlanQueryInterface(client.clientHandle, ref interfaceGuid, Wlan.CurrentConnectionOpcode, IntPtr.Zero, out size, out data, out valueType));
                    try
                    {
                        return (Wlan.WlanConnectionAttributes)Marshal.PtrToStructure(data, typeof(Wlan.WlanConnectionAttributes));
                    }
                    finally
                    {
                        // Frees the native buffer once PtrToStructure has copied it into the
                        // returned struct.
                        Wlan.WlanFreeMemory(data);
                    }
                }
            }
        }
    }
}
