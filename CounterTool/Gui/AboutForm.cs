using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CounterTool.Controller;

namespace Jalrovik.CounterTool.Gui
{
    /// <summary>
    /// About dialog: the program's name and version.
    /// </summary>
    public partial class AboutForm : Form
    {
        public static ResourceManager resmgr;

        public AboutForm()
        {
            InitializeComponent();
            // This static field is shared by every instance and must be set before GetLocalization
            // reads it.
            resmgr = CommonStringResourceManager.StringResourceManager;
            SetRtlView();
            GetLocalization();
        }

        public void SetRtlView()
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                RightToLeft = RightToLeft.Yes;
                // RightToLeftLayout only mirrors the form once RightToLeft is Yes.
                RightToLeftLayout = true;
            }
        }

        public void GetLocalization()
        {
            Text = resmgr.GetString("lbl_about");
            lbl_productName.Text = resmgr.GetString("counter_monitor");
            // The version is not localized; it is the assembly's informational version.
            lbl_version.Text = Versioning.AssemblyInformationalVersion;
            btn_ok.Text = resmgr.GetString("btn_ok");
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
