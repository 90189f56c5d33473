using System.Resources;
using Jalrovik.CounterTool.Controller;

namespace Jalrovik.CoreServices.Common.Localization
{
    /// <summary>
    /// The Counter Monitor's string table (CounterTool.Resources.StringResources), the one Versioning opens.
    /// </summary>
    public static class CommonStringResourceManager
    {
        public static ResourceManager StringResourceManager
        {
            // The very instance Versioning created, so there is one resource table for both.
            get { return Versioning.resmgr; }
        }
    }
}
