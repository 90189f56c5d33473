using System;

namespace Jalrovik.CounterFileSending.ValueObjects
{
    /// <summary>
    /// Counter file formats, in the order of the settings' file format list.
    /// </summary>
    public enum FileFormat
    {
        /// <summary>
        /// XmlSerializer saves enum values by name, so renaming one makes saved settings
        /// unreadable. The order must follow the settings list.
        /// </summary>
        XML,
        CSV
    }

    /// <summary>
    /// Sending intervals, in the order of the settings' interval list.
    /// </summary>
    public enum SendingInterval
    {
        /// <summary>
        /// Saved by name as well. The order must match the interval list.
        /// </summary>
        DAILY,
        WEEKLY,
        MONTHLY
    }

    /// <summary>
    /// Everything the settings screens save: the sending schedule and the server folder.
    /// </summary>
    [Serializable]
    public class CounterMonitorSettingsData
    {
        /// <summary>
        /// Initialized so a settings file without this element still gives the defaults instead of
        /// null.
        /// </summary>
        public GeneralSettingsSchedulingValue GeneralSettingsSchedulingValue { get; set; } = new GeneralSettingsSchedulingValue();

        public ServerSettingsData ServerSettings { get; set; } = new ServerSettingsData();
    }

    /// <summary>
    /// Counter file format and sending schedule. Defaults are those the settings screen shows first.
    /// </summary>
    [Serializable]
    public class GeneralSettingsSchedulingValue
    {
        public FileFormat CounterFileFormat { get; set; } = FileFormat.CSV;

        public SendingInterval SendingInterval { get; set; } = SendingInterval.DAILY;

        public DayOfWeek Day { get; set; } = DayOfWeek.Monday;

        /// <summary>
        /// Day of month, 1..31. MonthlyTime clamps it to the month's length.
        /// </summary>
        public int Date { get; set; } = 1;

        /// <summary>
        /// Hour 0..23 and Minute 0..59; MonthlyTime throws outside these ranges.
        /// </summary>
        public int Hour { get; set; }

        public int Minute { get; set; }

        public override string ToString()
        {
            // For example "CSV;WEEKLY;Monday;1;09:05".
            return string.Format("{0};{1};{2};{3};{4:00}:{5:00}", CounterFileFormat, SendingInterval, Day, Date, Hour, Minute);
        }
    }

    /// <summary>
    /// The server's shared folder (\\IPaddress\FolderPath) and the account that writes to it.
    /// </summary>
    [Serializable]
    public class ServerSettingsData
    {
        public string IPaddress { get; set; } = string.Empty;

        public string FolderPath { get; set; } = string.Empty;

        public string Username { get; set; } = string.Empty;

        public string Password { get; set; } = string.Empty;

        public override string ToString()
        {
            return string.Join("\n", IPaddress, FolderPath, Username, Password);
        }
    }
}
