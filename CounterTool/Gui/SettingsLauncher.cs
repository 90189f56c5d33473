/*
 * Lets the user pick one of three settings paths: admin configuration through AdminLogin, viewing
 * the send settings through SettingsMainForm, or importing a settings file from disk. Both
 * constructors store settingExist, which controls whether the update option can be chosen, and
 * then apply localized text from a shared resource manager. The radio button and text box handlers
 * keep Next enabled only when the chosen path can go ahead. A successful import saves the data to
 * app data, hides the main form's warning icon, logs the event, starts the scheduler and opens the
 * settings view; each failed import shows error_import_config and logs an error result.
 */
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.Scheduler;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Controller;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CoreServices.Services.Configuration;
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;


namespace Jalrovik.CounterTool.Gui
{
    public partial class SettingsLauncher : Form
    {
        /// <summary>
        /// When false, the update-send-settings option is disabled. The value is also passed on to
        /// AdminLogin.
        /// </summary>
        private bool settingExist;
        /// <summary>
        /// Passed by ref to LoadData, which fills it, and then saved to app data. Because it is a
        /// field, a second Next click starts from the value left by the first.
        /// </summary>
        CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();
        /// <summary>
        /// Static, so it is shared by every instance and reassigned by each constructor.
        /// GetLocalization and btn_browse_Click need it set before they run.
        /// </summary>
        public static ResourceManager resmgr;
        /// <summary>
        /// Holds the last path picked in the dialog. The import itself reads the text box, not this
        /// field.
        /// </summary>
        private string fileName;

        /// <summary>
        /// Runs the same steps as the bool constructor with settingExist false. InitializeComponent
        /// must come first because it creates the controls the later calls touch, and resmgr must
        /// be set before GetLocalization reads it.
        /// </summary>
        public SettingsLauncher()
        {
            this.InitializeComponent();
            this.settingExist = false;
            this.InitializeRadioButtons();
            resmgr = CommonStringResourceManager.StringResourceManager;
            SetRtlView();
            this.GetLocalization();
        }

        /// <summary>
        /// Only switches the form and panel to right-to-left when the current UI culture is
        /// right-to-left. Nothing is reset otherwise. RightToLeftLayout also mirrors the form's
        /// layout.
        /// </summary>
        public void SetRtlView()
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;
                this.panel1.RightToLeft = RightToLeft.Yes;
            }

        }

        public SettingsLauncher(bool settingExist)
        {
            this.InitializeComponent();
            this.settingExist = settingExist;
            this.InitializeRadioButtons();
            resmgr = CommonStringResourceManager.StringResourceManager;
            SetRtlView();
            this.GetLocalization();
        }

        /// <summary>
        /// Overwrites the texts the designer loaded from resources with strings from the shared
        /// resource manager. The window title uses the btn_settings key.
        /// </summary>
        public void GetLocalization()
        {
            this.Text = resmgr.GetString("btn_settings");
            this.btn_browse.Text = resmgr.GetString("btn_browse");
            this.btn_cancel.Text = resmgr.GetString("btn_cancel");
            this.radio_configure_admin.Text = resmgr.GetString("radio_configure_admin");
            this.radio_update_send_settings.Text = resmgr.GetString("radio_update_send_settings");
            this.radio_upload_config_file.Text = resmgr.GetString("radio_upload_config_file");
            this.btn_next.Text = resmgr.GetString("btn_next");
        }

        /// <summary>
        /// Must run after settingExist is assigned. The designer checks the admin option by
        /// default, so the disabled update option is never preselected.
        /// </summary>
        public void InitializeRadioButtons()
        {
            if (this.settingExist)
                this.radio_update_send_settings.Enabled = true;
            else
                this.radio_update_send_settings.Enabled = false;
        }

        /// <summary>
        /// Picks an action from the checked radio button. The final else branch covers the upload
        /// option.
        /// </summary>
        private void btn_next_Click(object sender, EventArgs e)
        {
            if (this.radio_configure_admin.Checked == true)
            {
                // The launcher hides while the login dialog is modal. It closes once the dialog
                // returns, whatever the dialog's result.
                this.Hide();
                using (AdminLogin adminLogin = new AdminLogin(this.settingExist))
                {
                    adminLogin.Owner = this;
                    adminLogin.FormBorderStyle = FormBorderStyle.FixedDialog;
                    adminLogin.ShowDialog();
                }
                this.Close();
            }
            else if (this.radio_update_send_settings.Checked == true)
            {
                this.ViewUserSettings();
            }
            else
            {
                // An empty path skips loading and goes straight to the error message and error log
                // entry below.
                if (!string.IsNullOrEmpty(inpt_browse_file.Text))
                {
                    try
                    {
                        string path= Path.GetDirectoryName(inpt_browse_file.Text);
                        // A false return takes the error branch; a thrown exception goes to the
                        // catch block. Both show the same message and log the same error result.
                        if (DataController.LoadData<CounterMonitorSettingsData>(ref loadedSettings, inpt_browse_file.Text))
                        {
                            
                            
                            string filepath = FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                            DataController.SaveData(loadedSettings, filepath, true);
                            // Right-to-left cultures get right-aligned, RTL-reading message boxes.
                            // The same pattern repeats for every message box below.
                            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                            {
                                MessageBox.Show(resmgr.GetString("successful_settings_configuration"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(resmgr.GetString("successful_settings_configuration"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Hides the main form's warning icon now that a settings file has been
                            // saved.
                            this.RefreshMainForm();
                            DataController.LogEventRecord(new LogEvent()
                            {
                                DateAndTime = DataController.GetDate(),
                                Type = LogEvent.EventType.OUTPUT,
                                UpdateHistory = StringController.GetStringId("event_log_import_configfile"),
                                History = StringController.GetStringId("event_log_import"),
                                Result = StringController.GetStringId("event_log_success_result")
                            });
                            // The scheduler is started only after a successful save.
                            // ViewUserSettings then hides this form and closes it when the
                            // settings window returns.
                            this.StartScheduler();
                            this.ViewUserSettings();
                        }
                        else
                        {
                            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                            {
                                MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                            }
                            else
                            {
                                MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }

                            DataController.LogEventRecord(new LogEvent()
                            {
                                DateAndTime = DataController.GetDate(),
                                Type = LogEvent.EventType.OUTPUT,
                                UpdateHistory = StringController.GetStringId("event_log_import_configfile"),
                                History = StringController.GetStringId("event_log_import"),
                                Result = StringController.GetStringId("event_log_error_result")
                            });
                        }
                    }
                    catch (Exception)
                    {
                        
                        // Reached by an exception anywhere in the try block, including a step
                        // after SaveData. In that case the file may already be saved while the
                        // user still sees the import error.
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        
                        DataController.LogEventRecord(new LogEvent()
                        {
                            DateAndTime = DataController.GetDate(),
                            Type = LogEvent.EventType.OUTPUT,
                            UpdateHistory = StringController.GetStringId("event_log_import_configfile"),
                            History = StringController.GetStringId("event_log_import"),
                            Result = StringController.GetStringId("event_log_error_result")
                        });
                    }
                }
                else
                {
                    
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    DataController.LogEventRecord(new LogEvent()
                    {
                        DateAndTime = DataController.GetDate(),
                        Type = LogEvent.EventType.OUTPUT,
                        UpdateHistory = StringController.GetStringId("event_log_import_configfile"),
                        History = StringController.GetStringId("event_log_import"),
                        Result = StringController.GetStringId("event_log_error_result")
                    });
                }
            }
        }

        /// <summary>
        /// Each call creates a new ScheduledSending and starts it.
        /// </summary>
        private void StartScheduler()
        {
            new ScheduledSending().Start();
        }

        /// <summary>
        /// Opens SettingsMainForm, constructed with false, as a modal dialog owned by this form.
        /// The launcher stays hidden while it is open and closes afterwards.
        /// </summary>
        public void ViewUserSettings()
        {
            this.Hide();

            using (SettingsMainForm adminMainForm = new SettingsMainForm(false))
            {
                adminMainForm.Owner = this;
                adminMainForm.FormBorderStyle = FormBorderStyle.FixedDialog;
                adminMainForm.ShowDialog(this);
            }
            this.Close();
        }
        /// <summary>
        /// Expects an open form named CounterMainForm with a picBox_warning control directly in its
        /// Controls collection. If either lookup finds nothing, the result is null.
        /// </summary>
        public void RefreshMainForm()
        {
            Form mainForm = Application.OpenForms["CounterMainForm"];
            PictureBox picBox_warning = mainForm.Controls["picBox_warning"] as PictureBox;
            picBox_warning.Visible = false;
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Fires both when the option is checked and when it is unchecked. Browse and the path box
        /// are first disabled and then re-enabled only if the option is now checked.
        /// </summary>
        private void radio_upload_config_file_CheckedChanged(object sender, EventArgs e)
        {
            this.DisableNextButton();
            this.btn_browse.Enabled = false;
            this.inpt_browse_file.Enabled = false;
            if (this.radio_upload_config_file.Checked == true)
            {
                this.btn_browse.Enabled = true;                
                this.inpt_browse_file.Enabled = true;
            }
            
        }

        /// <summary>
        /// Uses a local dialog rather than the designer's openFileDialog field. FilterIndex 1
        /// selects the first filter in the localized filter string. Setting the text box raises
        /// TextChanged, which re-evaluates Next; cancelling the dialog leaves the box unchanged.
        /// </summary>
        private void btn_browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = resmgr.GetString("label_configfiletype");
                openFileDialog.FilterIndex = 1;
                openFileDialog.Multiselect = false;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                    this.inpt_browse_file.Text = fileName;
                }
            }
        }

        /// <summary>
        /// With upload selected, Next follows whether the path box is empty; with any other option,
        /// Next is enabled.
        /// </summary>
        private void inpt_browse_file_TextChanged(object sender, EventArgs e)
        {
            if (this.radio_upload_config_file.Checked == true)
            {
                this.DisableNextButton();
            }
            else
            {
                this.btn_next.Enabled = true; 
            }
            
        }

        /// <summary>
        /// Enables or disables Next based on the path text. For example, "" disables it and "x.cfg"
        /// enables it. Whitespace-only text enables it too, because IsNullOrEmpty does not trim.
        /// </summary>
        public void DisableNextButton()
        {
            if (string.IsNullOrEmpty(inpt_browse_file.Text))
            {
                this.btn_next.Enabled = false;
            }
            else
            {
                this.btn_next.Enabled = true;
            }
        }

        /// <summary>
        /// Neither the admin option nor the update option needs a file, so Next is always enabled
        /// for them.
        /// </summary>
        private void radio_configure_admin_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_next.Enabled = true;
        }

        private void radio_update_send_settings_CheckedChanged(object sender, EventArgs e)
        {
            this.btn_next.Enabled = true;
        }

       
    }
}
