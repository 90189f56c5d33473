/*
 * Copies a file to the saved server share, or only tests a share, and each does its work inside a
 * deviceless connection. Connect adds the connection with the given account, the file work runs,
 * and a finally block cancels the connection even when that work throws. ManualSending builds
 * \\IPaddress\FolderPath from the settings file. Both public methods log failures and return false
 * instead of throwing.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterFileSending.ValueObjects;

namespace Jalrovik.CounterFileSending.Controller
{
    /// <summary>
    /// Copies counter files into the server's shared folder (\\server\folder), connecting to it with
    /// the saved account through Windows' networking API (mpr.dll).
    /// </summary>
    public class SendFileController
    {
        #region Native

        private const int RESOURCETYPE_DISK = 1;

        /// <summary>
        /// This is declared as a class, so it is marshalled as the pointer the native call expects.
        /// lpLocalName and lpProvider stay null: no drive letter is mapped and Windows picks the
        /// network provider.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = RESOURCETYPE_DISK;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        /// <summary>
        /// Flags 0 means the connection is not remembered for later logons. The call returns 0 on
        /// success and a Windows error code otherwise.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        /// <summary>
        /// With force true the connection is closed even when files are still open on it. Flags 0
        /// leaves the user profile unchanged.
        /// </summary>
        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        #endregion

        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

        #endregion

        #region Methods

        /// <summary>True when directory (\\server\folder) can be connected to with username and password.</summary>
        public bool TestConnection(string directory, string username, string password)
        {
            try
            {
                if (!Connect(directory, username, password))
                {
                    return false;
                }
                try
                {
                    // A connection can succeed while the folder itself is missing, so
                    // Directory.Exists checks that the full share path is reachable.
                    return Directory.Exists(directory);
                }
                finally
                {
                    WNetCancelConnection2(directory, 0, true);
                }
            }
            catch (Exception ex)
            {
                logger.Error("SendFileController.TestConnection(" + directory + "): " + ex.Message);
                return false;
            }
        }

        /// <summary>Copies fileName into the saved server folder; false when it could not be sent.</summary>
        public bool ManualSending(string fileName)
        {
            try
            {
                CounterMonitorSettingsData settings = new CounterMonitorSettingsData();
                if (string.IsNullOrEmpty(fileName) || !File.Exists(fileName) ||
                    !DataController.LoadData(ref settings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                {
                    logger.Error("SendFileController.ManualSending: no counter file or no server settings");
                    return false;
                }

                ServerSettingsData server = settings.ServerSettings;
                // Only the host and the user name are trimmed. For example, IPaddress " host "
                // with FolderPath "counters" gives \\host\counters.
                string directory = @"\\" + server.IPaddress.Trim() + @"\" + server.FolderPath;
                if (!Connect(directory, server.Username.Trim(), server.Password))
                {
                    return false;
                }
                try
                {
                    // The copy keeps the local file name and overwrites any file of that name
                    // already in the server folder.
                    File.Copy(fileName, Path.Combine(directory, Path.GetFileName(fileName)), true);
                }
                finally
                {
                    WNetCancelConnection2(directory, 0, true);
                }
                logger.Info("SendFileController: " + fileName + " sent to " + directory);
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("SendFileController.ManualSending(" + fileName + "): " + ex.Message);
                return false;
            }
        }

        private static bool Connect(string directory, string username, string password)
        {
            NETRESOURCE resource = new NETRESOURCE();
            resource.lpRemoteName = directory;
            // The native signature takes the password before the user name. A non-zero result is
            // logged as the Windows error code and turns into false.
            int result = WNetAddConnection2(resource, password, username, 0);
            if (result != 0)
            {
                logger.Error("SendFileController: WNetAddConnection2(" + directory + ") failed - " + result);
                return false;
            }
            return true;
        }

        #endregion
    }
}
