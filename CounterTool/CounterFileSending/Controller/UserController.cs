using System;
using System.DirectoryServices;
using Jalrovik.CounterFileSending.ValueObjects;

namespace Jalrovik.CounterFileSending.Controller
{
    /// <summary>
    /// Admin login against the customer's LDAP directory.
    /// </summary>
    public static class UserController
    {
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

        /// <summary>
        /// Binds as user.UserDN with user.Password on LDAP://Hostname:Port/Searchbase and searches the search base;
        /// true only when both succeed. An empty password is refused: its bind would be anonymous.
        /// </summary>
        public static bool LoginLdap(ref UserValue user)
        {
            string path = "LDAP://" + user.Hostname + ":" + user.Port + "/" + user.Searchbase;
            if (string.IsNullOrEmpty(user.Password))
            {
                return false;
            }
            try
            {
                // Creating the DirectoryEntry does not contact the server. The bind happens in
                // FindOne, and a failed bind throws there.
                using (DirectoryEntry entry = new DirectoryEntry(path, user.UserDN, user.Password, AuthenticationTypes.None))
                using (DirectorySearcher searcher = new DirectorySearcher(entry))
                {
                    // Base scope reads only the search base entry, which is enough to show that
                    // the bind worked.
                    searcher.SearchScope = SearchScope.Base;
                    bool found = searcher.FindOne() != null;
                    logger.Info("UserController.LoginLdap(" + path + "): " + found);
                    return found;
                }
            }
            catch (Exception ex)
            {
                // Bind failures and unreachable servers end here as false. Only the path and the
                // message are logged.
                logger.Error("UserController.LoginLdap(" + path + "): " + ex.Message);
                return false;
            }
        }
    }
}
