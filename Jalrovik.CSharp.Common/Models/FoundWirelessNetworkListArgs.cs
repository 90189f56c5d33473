using System;
using System.Collections.Generic;

namespace Jalrovik.CSharp.Common.Models
{
    /// <summary>
    /// Thi class contains data for the WirelessNetworkListFound event.
    /// </summary>
    public sealed class FoundWirelessNetworkListArgs : EventArgs
    {
        /// <summary>
        /// Only the property is read-only; the list stays shared with the caller and mutable.
        /// </summary>
        public List<AccessPoint> AccessPoints { get; private set; }

        public FoundWirelessNetworkListArgs(List<AccessPoint> accessPoints)
        {
            AccessPoints = accessPoints;

        }
    }
}
