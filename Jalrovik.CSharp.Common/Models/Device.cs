using System;
using System.ComponentModel;



namespace Jalrovik.CSharp.Common.Models
{
    // Holds the information about device.
    public class Device
    {
        //  Model of the device. 
        private String model;
        
        //  IP address of the device.
        private String ip;

        // Device hostname
        private String hostname;


        /// <summary>
        /// Create the device.
        /// </summary>
        /// <param name="model">The model of the device.</param>
        /// <param name="ip">The ip for the device.</param>
        public Device(String model, String ip, String hostname)
        {
            // Stored as given, without checks, so any may be null.
            this.model = model;
            this.ip = ip;
            this.hostname = hostname;
        }

        /// <summary>
        /// DisplayName supplies the label that binding and property grids show instead of the
        /// member name.
        /// </summary>
        [DisplayName("Model Name")]
        public String Model
        {
            get
            {
                return model;
            }
            set
            {
                this.model = value;
            }
        }

        [DisplayName("IP Address")]
        public String IP
        {
            get
            {
                return ip;
            }
            set
            {
                this.ip = value;
            }
        }

        [DisplayName("Host Name")]
        public String Hostname
        {
            get
            {
                return hostname;
            }
            set
            {
                this.hostname = value;
            }
        }

        public override string ToString()
        {
            return string.Format("{0} - {1}", model, ip);
        }
    }
}
