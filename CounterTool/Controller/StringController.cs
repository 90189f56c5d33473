using System;

namespace Jalrovik.CounterTool.Controller
{
    /// <summary>
    /// Turns the string keys of event log texts into the language-independent ids a LogEvent stores, and back.
    /// Ids are positions in the list below (1-based): append new keys at the end only.
    /// </summary>
    public static class StringController
    {
        private static readonly string[] keys =
        {
            "event_log_export",
            "event_log_export_data",
            "event_log_export_configfile",
            "event_log_import",
            "event_log_import_configfile",
            "event_log_manual_send",
            "event_log_update_settings",
            "event_log_success_result",
            "event_log_error_result",
            "tabPage_Server_Settings",
            "event_log_scheduled_send"
        };

        /// <summary>The id of a string key; 0 for a key that is not in the list.</summary>
        public static int GetStringId(string key)
        {
            // IndexOf gives -1 for a key not in the list (null included), so such keys map to 0.
            // For example, "event_log_export" at index 0 has id 1.
            return Array.IndexOf(keys, key) + 1;
        }

        /// <summary>The string key of an id; "" for none or an unknown id.</summary>
        public static string GetString(int? id)
        {
            // Only ids 1..keys.Length have a key. A 0 from an unknown key, or 12 with eleven keys,
            // gives "".
            if (id == null || id < 1 || id > keys.Length)
            {
                return string.Empty;
            }
            return keys[id.Value - 1];
        }
    }
}
