using System;
namespace Jalrovik.CSharp.Common.Models
{
    public class ApplicationData
    {

        /// <summary>
        /// Default is NETWORK, set by the constructor.
        /// </summary>
        public enum Connection
        {
            NETWORK,
            USB
        };

        /// <summary>
        /// All strings start empty rather than null, so callers can compare or concatenate without
        /// null checks.
        /// </summary>
        public ApplicationData()
        {
            this.ApplicationMode = Connection.NETWORK;
            this.DeviceName = string.Empty;
            this.ModelName = string.Empty;
            this.DeviceIP = string.Empty;
        }

        //  Connection mode (Network or USB)
        public Connection ApplicationMode { get; set; }
        
        //  Name of the device
        public String DeviceName { get; set; }

        //  Model of the device.
        public String ModelName { get; set; }

        //  Device IP address
        public String DeviceIP { get; set; }

        }
}
