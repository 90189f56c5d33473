namespace Jalrovik.CounterTool.Properties
{
    /// <summary>
    /// Images of the Counter Monitor (Resources.resx): the warning icons.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("Jalrovik.CounterTool.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap warning
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("warning", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap redwarning
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("redwarning", resourceCulture); }
        }
    }
}
