using System;
using System.Globalization;
using System.IO;
using System.Xml.Serialization;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterFileSending.ValueObjects;

namespace Jalrovik.CounterFileSending.Controller
{
    /// <summary>
    /// Reads and writes the settings file, configuration files and the event log (XML files).
    /// </summary>
    public static class DataController
    {
        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");
        /// <summary>
        /// Serializes this process's reads and writes of the event log file. The read-modify-write
        /// in LogEventRecord depends on it.
        /// </summary>
        private static readonly object eventLogLock = new object();

        #endregion

        #region Settings and configuration files

        public static bool CheckFileSettingsExist()
        {
            return File.Exists(FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME);
        }

        /// <summary>
        /// Reads an XML file into data. False (and data unchanged) when the file is missing or unreadable.
        /// </summary>
        public static bool LoadData<T>(ref T data, string path)
        {
            // A missing file is an expected case (first start), so it returns false without
            // logging.
            if (string.IsNullOrEmpty(path) || !File.Exists(path))
            {
                return false;
            }

            try
            {
                using (FileStream stream = File.OpenRead(path))
                {
                    object loaded = new XmlSerializer(typeof(T)).Deserialize(stream);
                    // A null result leaves data unchanged. Casting null to a value-type T would
                    // throw.
                    if (loaded == null)
                    {
                        return false;
                    }
                    data = (T)loaded;
                    return true;
                }
            }
            catch (Exception ex)
            {
                logger.Error("DataController.LoadData(" + path + "): " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Saves data as XML into the program's data folder, creating the folder when missing.
        /// </summary>
        public static void SaveData(object data, string path)
        {
            SaveData(data, path, true);
        }

        /// <summary>
        /// Saves data as XML. createFolder: create the file's folder when missing (otherwise a missing folder throws).
        /// </summary>
        public static void SaveData(object data, string path, bool createFolder)
        {
            if (createFolder)
            {
                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(Path.GetDirectoryName(path));
            }

            XmlSerializer serializer = new XmlSerializer(data.GetType());
            // FileMode.Create replaces any existing file, so each save rewrites the whole
            // document.
            using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
            {
                serializer.Serialize(stream, data);
            }
        }

        #endregion

        #region Event log

        public static void LogEventRecord(LogEvent logEvent)
        {
            // Monitor locks are re-entrant, so GetEntries can take the same lock inside this one.
            lock (eventLogLock)
            {
                try
                {
                    // A missing or unreadable log starts a new history, which then replaces that
                    // file with this one record.
                    LogHistory history = GetEntries() ?? new LogHistory();
                    history.LogEventHistory.Add(logEvent);
                    SaveData(history, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_EVENTLOG_FILENAME);
                }
                catch (Exception ex)
                {
                    // Failures are only logged, so recording an event never fails the caller's
                    // action.
                    logger.Error("DataController.LogEventRecord: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// The event log, or null when there is none yet (or it cannot be read).
        /// </summary>
        public static LogHistory GetEntries()
        {
            lock (eventLogLock)
            {
                LogHistory history = null;
                LoadData(ref history, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_EVENTLOG_FILENAME);
                return history;
            }
        }

        public static string GetDate()
        {
            // InvariantCulture keeps '/' and ':' as written instead of the locale's separators.
            return DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
