using System;

namespace Jalrovik.CSharp.Common.Models
{
    /// <summary>
    /// SNMP object identifiers, plus a few integer status and limit values. SEARCHING (0),
    /// PLEASE_WAIT (1) and CONNECTING (2) must stay distinct from GET_ACCESS_POINTS (4) and
    /// SET_ACCESS_POINT (6) if they are compared against each other.
    /// </summary>
    public class OID
    {
        //  OID to perform printer reset.
        public const String PrtGeneralReset = "1.3.6.1.2.1.43.5.1.1.3.1";

        //  Brand name OID
        public const String BrandName = "1.3.6.1.4.1.1347.42.5.1.1.29.1";

        //  Model name OID
        public const String ModelName = "1.3.6.1.4.1.1347.43.5.1.1.1.1";

        //  Absolute Model name OID
        public const String AbsoluteModelName = "1.3.6.1.4.1.1347.43.5.1.1.36.1";

        //  System Firmware Version OID
        public const String SystemFirmwareVersion = "1.3.6.1.4.1.1347.43.5.4.1.5.1.1";

        //  Serial number of the device.
        public const String SerialNumber = "1.3.6.1.4.1.1347.43.5.1.1.28.1";

        //  MAC address
        public const String MACAddress = "1.3.6.1.2.1.2.2.1.6";

        //  Host name of the device.
        public const String HostName = "1.3.6.1.4.1.1347.40.10.1.1.5.1";

        //  IsWifiCapable field1
        public const String WifiCapable1 = "1.3.6.1.4.1.1347.40.43.1.1.1.1";

        //  IsWifiCapable field2
        public const String WifiCapable2 = "1.3.6.1.4.1.1347.40.44.1.1.1.1";

        //  Network name
        public const String NetworkName = "1.3.6.1.2.1.2.2.1.2";

        //  OID to Enable Enhanced WSD
        //  For MIB version 1.55 this functionality is no longer supported
        public const String EnhancedWSDEnable = "1.3.6.1.4.1.1347.40.38.1.1.1.1";

        //  WPS PIN
        public const String WPSPin = "1.3.6.1.4.1.1347.40.41.1.1.2.1";

        //  For MIB version 1.52 and below
        public const String WPSPin_DUMMY = "1.3.6.1.4.1.1347.40.41.1.1.2";

        //  Wifi status
        public const String IsWiFiOn = "1.3.6.1.4.1.1347.40.42.1.1.1.1";

        //  Turn on wifi
        public const String TurnOnWiFi = "1.3.6.1.4.1.1347.40.42.1.1.1.1";

        //  Total number of access points
        public const String AccessPointsTotal = "1.3.6.1.4.1.1347.40.39.1.1.10.1.1";

        //  Access point SSID
        public const String AccessPointsSSID = "1.3.6.1.4.1.1347.40.39.1.1.1.1";

        //  Access point security
        public const String AccessPointsSecurity = "1.3.6.1.4.1.1347.40.39.1.1.2.1";

        //  Access point BSSID
        public const String AccessPointsBSSID = "1.3.6.1.4.1.1347.40.39.1.1.3.1";

        //  Access point RSSI
        public const String AccessPointsRSSI = "1.3.6.1.4.1.1347.40.39.1.1.6.1";

        //  Access point wep encryption index
        public const String AccessPointsWEPIndex = "1.3.6.1.4.1.1347.40.39.1.1.7.1";

        //  Access point wep key
        public const String AccessPointsWEPKey = "1.3.6.1.4.1.1347.40.39.1.1.8.1";

        //  For set access point

        //  SSID name
        public const String SetAccessPointSSID = "1.3.6.1.4.1.1347.40.40.1.1.1.1";

        //  For security (OPEN, WEP, WPA-PSK, WPA2-PSK, WPA-WPA2 PSK Authentication, Disable,Enable)
        public const String SetAccessPointSecurity = "1.3.6.1.4.1.1347.40.40.1.1.2.1";

        //  For BSSID (Set to a value other than all 0s)
        public const String SetAccessPointBSSID = "1.3.6.1.4.1.1347.40.40.1.1.3.1";

        //  For encryption index (WEP)
        public const String SetAccessPointWEPKeyIndex = "1.3.6.1.4.1.1347.40.40.1.1.7.1";
        /// <summary>
        /// WEP key and pre-shared key are columns 8 and 9 of the same 40.40 write table.
        /// SetAccessPointBSSID uses column 3.
        /// </summary>
        public const String SetAccessPointWEPKey = "1.3.6.1.4.1.1347.40.40.1.1.8.1";
        public const String SetAccessPointPreSharedKey = "1.3.6.1.4.1.1347.40.40.1.1.9.1";

        /// <summary>
        /// Column 10 of the 40.40 write table, next to the setting columns above.
        /// </summary>
        public const String CompleteAPSetConfiguration = "1.3.6.1.4.1.1347.40.40.1.1.10.1";

        //  Check setting status
        public const String CheckAPSetConfigurationStatus = "1.3.6.1.4.1.1347.40.42.1.1.3.1";

        /// <summary>
        /// The IPv4 address of the device interface, in the same vendor table as HostName.
        /// </summary>
        public const String DeviceIPAddress = "1.3.6.1.4.1.1347.40.10.1.1.4.1";

        /// <summary>
        /// Same table as HostName and DeviceIPAddress (…1347.40.10), differing only in the column
        /// arc.
        /// </summary>
        public const String DeviceAddressSource = "1.3.6.1.4.1.1347.40.10.1.1.2.1";

        //  OID to access the wireless network tables.
        public const String SetAccessPoint = "1.3.6.1.4.1.1347.40.40";

        //  Other OIDs used
        //  We found these 6
        public const String UN_CT_OID_1 = "1.42.5.1.1.16.1";
        /// <summary>
        /// Unlike every other constant here, these do not begin with 1.3.6.1.
        /// </summary>
        public const String UN_CT_OID_2 = "2.5.1.1.10.1";
        public const String UN_CT_OID_3 = "1.43.5.1.1.34.1";
        public const String UN_CT_OID_4 = "1.43.5.1.1.35.1";
        public const String UN_CT_OID_5 = "2.10.2.1.4.1.1";
        public const String UN_CT_OID_6 = "2.7.1.1.3.1.1";

        //  Counter Monitor: printer status (hrPrinterStatus), total printed pages (prtMarkerLifeCount), total scanned pages
        public const String PrinterStatus = "1.3.6.1.2.1.25.3.5.1.1.1";
        /// <summary>
        /// Printer-MIB marker life count, instance 1.1, so it reads only the first marker.
        /// </summary>
        public const String PrintCount = "1.3.6.1.2.1.43.10.2.1.4.1.1";
        /// <summary>
        /// Vendor subtree rather than a standard MIB, unlike the two counters above.
        /// </summary>
        public const String ScanCount = "1.3.6.1.4.1.1347.46.10.1.1.5.3";

        // Search status.
        public const int SEARCHING = 0;

        // Please wait status.
        public const int PLEASE_WAIT = 1;

        // Connecting status
        public const int CONNECTING = 2;

        //  Time out for device.
        public const int DEVICE_STRIKES = 6000;

        // Allowed connection tries
        public const int CONNECTION_TRIES = 10;

        // Set access point status.
        public const int SET_ACCESS_POINT = 6;

        // Get access points.
        public const int GET_ACCESS_POINTS = 4;

    }
}
