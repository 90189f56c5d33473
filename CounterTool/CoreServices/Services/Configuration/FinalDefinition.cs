using System;
using System.IO;

namespace Jalrovik.CoreServices.Services.Configuration
{
    /// <summary>
    /// Fixed places and names of the Counter Monitor's files.
    /// </summary>
    public static class FinalDefinition
    {
        /// <summary>The program's per-user data folder, ending with a separator.</summary>
        public static readonly string APP_DATA = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Jalrovik"), "CounterMonitor") + Path.DirectorySeparatorChar;

        /// <summary>
        /// Names are appended to APP_DATA by plain concatenation. This relies on APP_DATA ending
        /// with a separator.
        /// </summary>
        public const string COUNTERMONITOR_SETTINGSDATA_FILENAME = "CounterMonitorSettings.xml";

        public const string COUNTERMONITOR_EVENTLOG_FILENAME = "CounterMonitorEventLog.xml";
    }
}
