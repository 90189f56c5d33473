using System;

namespace Jalrovik.Device.Controller.DeviceController
{
    /// <summary>
    /// Tells the kind of device from its driver name ("Jalrovik PA2000 GX"): the model name is the
    /// driver name without the brand word; a "P" in it marks a printer (no scanner), as the Wi-Fi
    /// Setup Tool tells printers from MFPs; an "F" in an MFP's model name marks its fax.
    /// </summary>
    public class ModelHandler
    {
        private const string Brand = "Jalrovik";

        public static ModelHandler Instance { get; } = new ModelHandler();

        private ModelHandler()
        {
        }

        public bool IsPrinterDevice(string driverName)
        {
            // Contains(string) is ordinal and case-sensitive, so only an upper-case "P" counts; a
            // null or empty driver name gives "" and so false.
            return GetModelName(driverName).Contains("P");
        }

        public bool IsDeviceFAXCapable(string driverName)
        {
            // A printer is never reported as fax capable, even when its model name holds an "F".
            return !IsPrinterDevice(driverName) && GetModelName(driverName).Contains("F");
        }

        private static string GetModelName(string driverName)
        {
            if (string.IsNullOrEmpty(driverName))
            {
                return string.Empty;
            }
            int brandIndex = driverName.IndexOf(Brand, StringComparison.OrdinalIgnoreCase);
            // Only the first occurrence of the brand is removed, matched case-insensitively; e.g.
            // "Jalrovik PA2000 GX" gives " PA2000 GX".
            return brandIndex < 0 ? driverName : driverName.Remove(brandIndex, Brand.Length);
        }
    }
}
