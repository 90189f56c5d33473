using System;
using System.Collections.ObjectModel;

namespace Jalrovik.CounterFileSending.ValueObjects
{
    /// <summary>
    /// One record of the event log. History, UpdateHistory and Result hold StringController ids.
    /// </summary>
    [Serializable]
    public class LogEvent
    {
        /// <summary>
        /// Saved by name in the event log XML. Renaming a value makes older logs unreadable.
        /// </summary>
        public enum EventType
        {
            UPDATE,
            MANUAL_SEND,
            OUTPUT,
            INFORMATION,
            CLI,
            EVENT,
            SCHEDULED_SEND
        }

        public string DateAndTime { get; set; }

        public EventType Type { get; set; }

        /// <summary>
        /// May be null in a record. StringController.GetString gives "" for null.
        /// </summary>
        public int? History { get; set; }

        public int? UpdateHistory { get; set; }

        public int? Result { get; set; }

        /// <summary>
        /// Scheduled sends leave this null.
        /// </summary>
        public LogEventDetail LogEventDetails { get; set; }
    }

    /// <summary>
    /// The sending schedule before and after a settings change.
    /// </summary>
    [Serializable]
    public class LogEventDetail
    {
        public GeneralSettingsSchedulingValue OldLogEvent { get; set; }

        public GeneralSettingsSchedulingValue NewLogEvent { get; set; }
    }

    /// <summary>
    /// The event log, oldest record first.
    /// </summary>
    [Serializable]
    public class LogHistory
    {
        /// <summary>
        /// Initialized so a new log can be appended to at once.
        /// </summary>
        public Collection<LogEvent> LogEventHistory { get; set; } = new Collection<LogEvent>();
    }

    /// <summary>
    /// LDAP login data of the admin login screen.
    /// </summary>
    public class UserValue
    {
        public string Hostname { get; set; }

        public string Port { get; set; }

        public string UserDN { get; set; }

        public string Password { get; set; }

        public string Searchbase { get; set; }
    }
}
