namespace Jalrovik.CoreServices.Common
{
    /// <summary>
    /// What the Counter Monitor knows about the device it was started for (command line and device answers).
    /// </summary>
    public static class ApplicationData
    {
        #region Enums

        /// <summary>
        /// How the device is reached: USB through the USB device controller, NIC at DeviceIP.
        /// </summary>
        public enum Connection
        {
            USB,
            NIC
        }

        #endregion

        #region Properties

        public static string CultureLanguage { get; set; } = "en";

        public static string DeviceName { get; set; } = string.Empty;

        public static string DriverName { get; set; } = string.Empty;

        public static Connection ConnectionMode { get; set; } = Connection.USB;

        public static string DeviceIP { get; set; } = string.Empty;

        /// <summary>
        /// Null until a device reports one. The export file name then falls back to DeviceName.
        /// </summary>
        public static string SerialNumber { get; set; }

        public static bool IsPrinterModel { get; set; }

        public static bool IsFAXSupported { get; set; }

        #endregion
    }
}
