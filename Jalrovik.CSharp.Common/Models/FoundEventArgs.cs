using System;

namespace Jalrovik.CSharp.Common.Models
{ 
    /// <summary>
    /// This class contains data for the SSDPServiceFound event.
    /// </summary>
    public sealed class FoundEventArgs : EventArgs
    {
        public String IP { get; private set; }
        public String Model { get; private set; }
        public String Hostname { get; private set; }


        /// <summary>
        /// Takes ip before model, the reverse of the Device constructor, so swapped arguments still
        /// compile.
        /// </summary>
        public FoundEventArgs(String ip, String model, String hostname)
        {
            IP = ip;
            Model = model;
            Hostname = hostname;
        }

    }
}
