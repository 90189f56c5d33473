/*
 * Computes one display string for the application version the first time the Versioning class is
 * used, and exposes it through AssemblyInformationalVersion. The static constructor prefers the
 * assembly's informational version attribute and falls back to its numeric version. It appends an
 * optional app-settings value, then inserts the result into a format string read from resources.
 * Any exception in that sequence leaves the property as an empty string.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.Linq;
using System.Resources;
using System.Configuration;
namespace Jalrovik.CounterTool.Controller
{
    public static class Versioning
    {
        /// <summary>
        /// App-settings key for subversion build
        /// </summary>
        private const string SubversionAppSettingsKey = "subversion";

        /// <summary>
        /// Gets the assembly informational version property value.
        /// </summary>
        /// <value>The assembly informational version.</value>
        public static string AssemblyInformationalVersion { get; private set; }

        /// <summary>
        /// Lookups use the executing assembly's manifest resources under this base name; the static
        /// constructor reads only the "version" format from it.
        /// </summary>
        public static ResourceManager resmgr = new ResourceManager("CounterTool.Resources.StringResources", Assembly.GetExecutingAssembly());

        /// <summary>
        /// Initializes static members of the <see cref="Versioning"/> class.
        /// </summary>
        static Versioning()
        {
            try
            {
                string versionFormat = resmgr.GetString("version");
                string assemblyVersion = string.Empty;
                Assembly assembly = Assembly.GetExecutingAssembly();
                // SingleOrDefault yields null when the attribute is absent, which selects the
                // numeric assembly version below.
                AssemblyInformationalVersionAttribute informationalVersion = assembly.GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false).SingleOrDefault() as AssemblyInformationalVersionAttribute;
                if (informationalVersion == null)
                {
                    assemblyVersion = assembly.GetName().Version.ToString();
                }
                else
                {
                    assemblyVersion = informationalVersion.InformationalVersion;
                }
                if (ConfigurationManager.AppSettings != null && ConfigurationManager.AppSettings[SubversionAppSettingsKey] != null)
                {
                    // For example, version 2.1.0 with a setting value of 7 becomes "2.1.0 7".
                    assemblyVersion = string.Format("{0} {1}", assemblyVersion, ConfigurationManager.AppSettings[SubversionAppSettingsKey]);
                }
                // The combined version fills {0} in the resource format; a missing format string
                // makes String.Format throw and lands in the catch.
                AssemblyInformationalVersion = String.Format(versionFormat, assemblyVersion);
            }
            catch
            {
                AssemblyInformationalVersion = string.Empty;
            }
        }
    }
}
