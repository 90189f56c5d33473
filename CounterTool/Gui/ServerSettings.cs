/*
 * Binds four connection fields (server name, folder, username, password) to a ServerSettingsData
 * object and tests a connection to the resulting share path. The constructor fills the text boxes
 * from the saved settings file when one exists, and each TextChanged handler copies its box into
 * serverSettingsData and asks the owning SettingsMainForm to re-evaluate its OK button. The test
 * button hands TestConnection to a WaitingForm, then checks the inputs and picks one of three
 * messages. The browse button splits a chosen folder path into the server-name and folder boxes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using System.IO;
using System.Reflection;
using System.Globalization;
using System.Resources;
using Jalrovik.CoreServices.Common.Localization;

namespace Jalrovik.CounterTool.Gui
{
    public partial class ServerSettings : UserControl
    {
        /// <summary>
        /// Static, so every instance shares it; the constructor assigns it before GetLocalization
        /// and all message boxes read from it.
        /// </summary>
        public static ResourceManager resmgr;

        private ServerSettingsData serverSettingsData = new ServerSettingsData();
        /// <summary>
        /// Passed by ref to DataController.LoadData, which may replace it with the loaded object.
        /// </summary>
        private CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();
        /// <summary>
        /// Holds the last path chosen in the browse dialog; only btn_browse_Click reads or writes
        /// it.
        /// </summary>
        private string folderPath = "";
        /// <summary>
        /// Set by TestConnection and read by btn_testConnection_Click once the waiting dialog has
        /// closed.
        /// </summary>
        public bool isConnected;
        public bool testedConnection = false;
        private SendFileController sendFileController = new SendFileController();
        /// <summary>
        /// Owning form, assigned last in the constructor and notified through
        /// EnableDisableOkButton.
        /// </summary>
        SettingsMainForm main;

        /// <summary>
        /// These setters replace only the field reference; panel1.Controls still holds the control
        /// the designer added.
        /// </summary>
        public PictureBox PictureBox_IP
        {
            get { return picBox_empty_ip; }
            set { picBox_empty_ip = value; }
        }

        public PictureBox PictureBox_Folder
        {
            get { return picBox_empty_folder; }
            set { picBox_empty_folder = value; }
        }

        public PictureBox PictureBox_Username
        {
            get { return picBox_empty_username; }
            set { picBox_empty_username = value; }
        }

        public PictureBox PictureBox_Password
        {
            get { return picBox_empty_password; }
            set { picBox_empty_password = value; }
        }

        public TextBox TextBox_IP
        {
            get { return txt_IP_Servername; }
        }

        public TextBox TextBox_Folder
        {
            get { return txt_folderPath; }
        }

        public TextBox TextBox_Username
        {
            get { return txt_username; }
        }

        public TextBox TextBox_Password
        {
            get { return txt_password; }
        }

        /// <summary>
        /// The same object the TextChanged handlers write into, so reading it gives the current box
        /// contents. Setting it does not refresh the text boxes.
        /// </summary>
        public ServerSettingsData ServerSettingsData
        {
            get { return serverSettingsData; }
            set { serverSettingsData = value; }
        }

        public ServerSettings(SettingsMainForm main)
        {
            InitializeComponent();

            resmgr = CommonStringResourceManager.StringResourceManager;

            // Setting the box texts in LoadValues fires the TextChanged handlers, which copy the
            // same values back into serverSettingsData.
            if (DataController.CheckFileSettingsExist() == true)
            {
                LoadValues();
            }

            SetRtlView();
            GetLocalization();

            HideEmptyPictureBox();

            this.main = main;
        }

        /// <summary>
        /// Only switches to right-to-left; it never sets RightToLeft back to No for a left-to-right
        /// culture.
        /// </summary>
        public void SetRtlView()
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
                panel1.RightToLeft = RightToLeft.Yes;
            }
        }

        /// <summary>
        /// Replaces the designer's resource texts with strings from the shared manager, looked up
        /// by keys equal to the control names.
        /// </summary>
        public void GetLocalization()
        {
            lbl_IP_Servername.Text = resmgr.GetString("lbl_IP_Servername");
            lbl_folderPath.Text = resmgr.GetString("lbl_folderPath");
            lbl_login_password.Text = resmgr.GetString("lbl_login_password");
            lbl_login_username.Text = resmgr.GetString("lbl_login_username");
            btn_browse.Text = resmgr.GetString("btn_browse");
            btn_testConnection.Text = resmgr.GetString("btn_testConnection");
        }

        /// <summary>
        /// Warning icons start hidden; ValidateInputs shows an icon for each empty field.
        /// </summary>
        public void HideEmptyPictureBox()
        {
            picBox_empty_ip.Hide();
            picBox_empty_folder.Hide();
            picBox_empty_username.Hide();
            picBox_empty_password.Hide();
        }

        public void LoadValues()
        {
            if (DataController.LoadData<CounterMonitorSettingsData>(ref loadedSettings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME) == true)
            {
                // If loading fails, serverSettingsData stays the empty instance created at field
                // initialisation.
                serverSettingsData = loadedSettings.ServerSettings;
            }

            if (serverSettingsData != null)
            {
                txt_IP_Servername.Text = serverSettingsData.IPaddress;
                txt_folderPath.Text = serverSettingsData.FolderPath;
                txt_username.Text = serverSettingsData.Username;
                txt_password.Text = serverSettingsData.Password;
            }
        }

        /// <summary>
        /// Collects child controls depth-first. It descends only into children whose exact runtime
        /// type is Panel, so a subclass of Panel is listed but not searched.
        /// </summary>
        private void GetAllControl(Control c, List<Control> list)
        {
            foreach (Control child in c.Controls)
            {
                list.Add(child);

                if (child.GetType() == typeof(Panel))
                {
                    GetAllControl(child, list);
                }
            }
        }

        private void btn_testConnection_Click(object sender, EventArgs e)
        {
            bool isValid = false;
            // ShowDialog blocks until the waiting form closes, so isConnected is read only after
            // that form has finished with TestConnection.
            using (WaitingForm _waitingForm = new WaitingForm(TestConnection))
            {
                _waitingForm.ShowDialog(this);
            }

            // Runs after the test whatever its result, so the warning icons are always brought up
            // to date.
            isValid = ValidateInputs();

            // A successful connection shows the success message even if validation failed.
            // Otherwise, invalid input gives error_invalid_data and valid input gives
            // error_server_connection_failed.
            if (isConnected == false)
            {
                if (isValid == false)
                {
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                {
                    MessageBox.Show(resmgr.GetString("successful_server_connection"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(resmgr.GetString("successful_server_connection"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                }
            }
        }

        private void TestConnection()
        {
            // Server "srv1" and folder "share\sub" give \\srv1\share\sub. The username is trimmed
            // but the password is passed exactly as typed.
            string path = "\\\\" + txt_IP_Servername.Text + "\\" + txt_folderPath.Text;

            isConnected = sendFileController.TestConnection(path, txt_username.Text.Trim(), txt_password.Text);
        }

        /// <summary>
        /// Each field is checked on its own, so every empty field gets its icon in one pass instead
        /// of stopping at the first.
        /// </summary>
        private bool ValidateInputs()
        {
            bool isValid = true;

            if (string.IsNullOrEmpty(txt_IP_Servername.Text.Trim()) == true)
            {
                picBox_empty_ip.Show();
                isValid = false;
            }
            else
            {
                picBox_empty_ip.Hide();
            }

            if (string.IsNullOrEmpty(txt_folderPath.Text.Trim()) == true)
            {
                picBox_empty_folder.Show();
                isValid = false;
            }
            else
            {
                picBox_empty_folder.Hide();
            }

            if (string.IsNullOrEmpty(txt_username.Text.Trim()) == true)
            {
                picBox_empty_username.Show();
                isValid = false;
            }
            else
            {
                picBox_empty_username.Hide();
            }

            // Not trimmed, matching TestConnection, so a password made only of spaces counts as
            // filled in.
            if (string.IsNullOrEmpty(txt_password.Text) == true)
            {
                picBox_empty_password.Show();
                isValid = false;
            }
            else
            {
                picBox_empty_password.Hide();
            }

            return isValid;
        }

        private void btn_browse_Click(object sender, EventArgs e)
        {
            bool isDone = false;
            try
            {
                using (var folderDialog = new FolderBrowserDialog())
                {
                    // Writes the dialog's private rootFolder field by reflection before it is
                    // shown. If that field cannot be found, SetValue throws and the empty catch
                    // ends the browse silently.
                    folderDialog.GetType().GetField("rootFolder", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(folderDialog, 18);

                    string serverFolder = "";

                    if (folderDialog.ShowDialog() == DialogResult.OK)
                    {
                        folderPath = folderDialog.SelectedPath;
                        // For "\\srv1\share\sub", splitting on backslashes and dropping empty
                        // entries gives ["srv1","share","sub"]. Skipping the first leaves
                        // "share\sub"; selecting just "\\srv1" leaves an empty string.
                        serverFolder = string.Join("\\", folderPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).Skip(1));
                        isDone = true; 
                    }

                    if (isDone == true)
                    {
                        // The error is only shown; both boxes are still overwritten below, so the
                        // folder box is cleared.
                        if (string.IsNullOrEmpty(serverFolder))
                        {
                            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                            {
                                MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(resmgr.GetString("error_ldap_login"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }

                        // Each assignment fires its TextChanged handler, so serverSettingsData and
                        // the OK button update immediately.
                        txt_folderPath.Text = serverFolder;
                        // The first non-empty segment, e.g. "srv1", becomes the server name.
                        txt_IP_Servername.Text = folderPath.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                    }
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Returns the text after the last Path.DirectorySeparatorChar: "C:\data\share" gives
        /// "share", and a trailing separator gives "" because the last split part is empty.
        /// </summary>
        public string GetFolder(string path)
        {
            string[] pathParts = path.Split(Path.DirectorySeparatorChar);
            int position = 0;
            foreach (string part in pathParts)
            {
                position++;
                if (position == pathParts.Length)
                {
                    return part;
                }
            }

            return "";
        }

        /// <summary>
        /// The four TextChanged handlers keep serverSettingsData in step with every keystroke, then
        /// let the owning form decide whether OK is enabled.
        /// </summary>
        private void txt_IP_Servername_TextChanged(object sender, EventArgs e)
        {
            serverSettingsData.IPaddress = txt_IP_Servername.Text;
            EnableDisableOkButton();
        }

        private void txt_folderPath_TextChanged(object sender, EventArgs e)
        {
            serverSettingsData.FolderPath = txt_folderPath.Text;
            EnableDisableOkButton();
        }

        private void txt_username_TextChanged(object sender, EventArgs e)
        {
            serverSettingsData.Username = txt_username.Text;
            EnableDisableOkButton();
        }

        private void txt_password_TextChanged(object sender, EventArgs e)
        {
            serverSettingsData.Password = txt_password.Text;
            EnableDisableOkButton();
        }

        /// <summary>
        /// The tooltip text is set again each time the pointer hovers over an icon, so it always
        /// uses the current resource string.
        /// </summary>
        private void picBox_empty_ip_MouseHover(object sender, EventArgs e)
        {
            toolTip_Empty.SetToolTip(picBox_empty_ip, resmgr.GetString("error_empty_field"));
        }

        private void picBox_empty_folder_MouseHover(object sender, EventArgs e)
        {
            toolTip_Empty.SetToolTip(picBox_empty_folder, resmgr.GetString("error_empty_field"));
        }

        private void picBox_empty_username_MouseHover(object sender, EventArgs e)
        {
            toolTip_Empty.SetToolTip(picBox_empty_username, resmgr.GetString("error_empty_field"));
        }

        private void picBox_empty_password_MouseHover(object sender, EventArgs e)
        {
            toolTip_Empty.SetToolTip(picBox_empty_password, resmgr.GetString("error_empty_field"));
        }

        /// <summary>
        /// Forwards to the owning form, which decides the OK button state.
        /// </summary>
        public void EnableDisableOkButton()
        {
            // main is null while the constructor loads the saved values, which change nothing.
            this.main?.EnableDisableOkButton();
        }
    }
}
