namespace Jalrovik.Device.Controller.DeviceController
{
    /// <summary>
    /// The USB device controller of this run (it owns the program's mailslot server), for the scheduled sending.
    /// </summary>
    public static class MailSlotControllerData
    {
        /// <summary>
        /// Null until something assigns it; this class never creates the controller itself.
        /// </summary>
        public static USBDeviceController UsbDeviceController { get; set; }
    }
}
