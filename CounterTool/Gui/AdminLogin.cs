/*
 * Collects LDAP connection details (host, port, user DN, password, search base), checks them
 * locally, then runs the bind from a WaitingForm and, on success, hides itself and opens
 * SettingsMainForm as a modal child. btn_ok_Click builds a UserValue into the userTemp field and
 * validates it. LoginUser is passed to WaitingForm as a callback; it reads userTemp and writes
 * isLogin. btn_ok_Click reads isLogin only after the waiting dialog returns. Message boxes in
 * btn_ok_Click use right-aligned RTL reading when the current UI culture is right to left.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Resources;
using Jalrovik.CoreServices.Common.Localization;
using System.Globalization;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterFileSending.Controller;

namespace Jalrovik.CounterTool.Gui
{
    /// <summary>
    /// The purpose of this dialog is to login with ldap account.
    /// </summary>
    public partial class AdminLogin : Form
        {
        /// <summary>
        /// Credentials from the latest OK click, shared with LoginUser. Because it is passed by ref
        /// to UserController.LoginLdap, that call may replace it.
        /// </summary>
        private UserValue userTemp;
        public static ResourceManager resmgr;
        /// <summary>
        /// Starts false, so if LoginUser never runs, the OK handler treats the login as failed.
        /// Each LoginUser call overwrites it.
        /// </summary>
        public bool isLogin = false;
        private bool settingsExist = false;

        /// <summary>
        /// Constructor
        /// </summary>
        public AdminLogin()
        {
            this.InitializeComponent();
            // resmgr is static, so every new AdminLogin or UserGeneralSettings assigns the shared
            // string resource manager again.
            resmgr = CommonStringResourceManager.StringResourceManager;
            // The designer sets Value to 1, so 389, the standard LDAP port, is applied after
            // InitializeComponent. This constructor does not call SetRtlView or GetLocalization,
            // so the texts and layout from the designer resources stay in place.
            numericUD_port.Value = 389;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public AdminLogin(bool settingsExist)
        {
            this.InitializeComponent();
            resmgr = CommonStringResourceManager.StringResourceManager;
            numericUD_port.Value = 389;
            this.settingsExist = settingsExist;
            SetRtlView();
            // Runs after InitializeComponent because it overwrites the resource texts that the
            // designer applied.
            GetLocalization();
        }
        /// <summary>
        /// Set RTL view of the UserControl according to System culture.
        /// </summary>
        public void SetRtlView()
        {
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
                // RightToLeftLayout mirrors the form's own layout. panel1 also gets RightToLeft
                // set explicitly.
                this.RightToLeftLayout=true;
                panel1.RightToLeft = RightToLeft.Yes;
            }
        }
        public void GetLocalization()
        {
            lbl_hostname.Text = (resmgr.GetString("lbl_hostname"));
            lbl_password.Text = (resmgr.GetString("lbl_password"));
            lbl_port.Text = (resmgr.GetString("lbl_port"));
            lbl_search_base.Text = (resmgr.GetString("lbl_search_base"));
            lbl_user_dn.Text = (resmgr.GetString("lbl_user_dn"));
            // The window title comes from the "lbl_ldap_login" key.
            Text  = (resmgr.GetString("lbl_ldap_login"));
            btn_ok.Text = (resmgr.GetString("btn_ok"));
            btn_cancel.Text = (resmgr.GetString("btn_cancel"));

        }
        /// <summary>
        /// Gets the contents of the fields. Validate the entered credentials. Shows WaitingForm and starts LoginUser bind operation with thread.
        /// If login is successful, the settings appear after a MessageBox, else MessageBox about the error.
        /// </summary>
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // A fresh UserValue is built on each click, so an earlier attempt's data is not
            // reused. For example, a port Value of 389 becomes the string "389".
            userTemp = new UserValue();
            userTemp.Hostname = textBox_HostName.Text;
            userTemp.Port = numericUD_port.Value.ToString();
            userTemp.UserDN = textBox_User_DN.Text;
            userTemp.Password = textBox_Password.Text;
            userTemp.Searchbase = textBox_SearchBase.Text;
            // Validation runs on the UI thread and may include a DNS lookup in
            // ValidateIpOrServerName, so the dialog can stall until that lookup finishes.
            if (ValidateInputs(userTemp))
            {
                using (WaitingForm wf = new WaitingForm(LoginUser))
                {
                    // ShowDialog blocks until WaitingForm closes, so isLogin is read only after
                    // that dialog returns.
                    wf.ShowDialog(this);
                }
                if (isLogin)
                {
                    if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("successful_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("successful_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    }
                    // The login dialog is hidden but kept as owner while the settings dialog is
                    // open. Close follows once that dialog returns, however it was closed.
                    this.Hide();
                    SettingsMainForm settingsForm = new SettingsMainForm(true)
                    {
                        Owner= this,
                        FormBorderStyle = FormBorderStyle.FixedDialog
                    };

                    settingsForm.ShowDialog(this);
                    Close();
                }
                else
                {
                    if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft) 
                    {
                        MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        // The return only skips the non-RTL message below.
                        return;
                    }
                    MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            else
            {
                // Invalid input shows the same error text as a failed bind.
                if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                {
                    MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    return;
                }
                MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Operation for WaitingForm. Bind to LDAP and store whether the login was successful.
        /// </summary>
        public void LoginUser()
        {
            // The result of the bind is kept in isLogin for btn_ok_Click.
            isLogin = UserController.LoginLdap(ref userTemp);
        }
        /// <summary>
        /// Validate the stored user informations.
        /// </summary>
        /// 
        /// <returns> true if the informations are valid. false if the informations are invalid. </returns>
        public bool ValidateInputs(UserValue credentials)
        {

            // Host and port are checked before the text fields.
            if (!ValidateIpOrServerName(credentials.Hostname) || !ValidatePort(credentials.Port))
            {
                return false;
            }
            // Only null or empty is rejected, so whitespace-only values pass.
            if (string.IsNullOrEmpty(credentials.UserDN) || string.IsNullOrEmpty(credentials.Password) || string.IsNullOrEmpty(credentials.Searchbase))
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Validate the IP address or Server Name.
        /// </summary>
        /// 
        /// <returns> true if the informations are valid. false if the informations are invalid. </returns>
        public static bool ValidateIpOrServerName(string IpOrServerName)
        {
            bool isValid = false;

            try
            {
                if (string.IsNullOrEmpty(IpOrServerName))
                {
                    return false;
                }
                System.Net.IPAddress ip;
                if(System.Net.IPAddress.TryParse(IpOrServerName, out ip))
                {
                    isValid= true;
                }
                else
                {
                    // GetHostEntry throws when the name cannot be resolved; the catch below turns
                    // that into false.
                    if(System.Net.Dns.GetHostEntry(IpOrServerName)!=null)
                    {
                        isValid = true;
                    }
                }
            }
            catch (Exception) 
            {
                isValid = false;
            }
            return isValid;
        }
        /// <summary>
        /// Validate the Port.
        /// </summary>
        /// 
        /// <returns> true if the informations are valid. false if the informations are invalid. </returns>
        public static bool ValidatePort(string PortNumber)
        {
            if (string.IsNullOrEmpty(PortNumber))
            {
                return false;
            }
            bool isValid = false;
            int port = 0;
            // For example, "389" gives true, while "0", "65536" and "abc" give false. The 1..65535
            // range matches the designer limits of numericUD_port.
            if ((int.TryParse(PortNumber, out port)) && port >= 1 && port <= 65535)
            {
                isValid = true;
            }
            return isValid;
        }


        /// <summary>
        /// Close the dialog.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        private void numericUD_port_Leave(object sender, EventArgs e)
        {
            if(string.IsNullOrEmpty(numericUD_port.Text.Trim()))
            {
                // When the user clears the box and leaves it, Text and Value are reset to the
                // minimum 1 so that both agree.
                numericUD_port.Text = "1";
                numericUD_port.Value = 1;
            }
        }

    }
}
