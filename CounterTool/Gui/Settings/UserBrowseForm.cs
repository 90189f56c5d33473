/*
 * Lets the user pick a settings file, imports it as the application's counter monitor settings,
 * and then reopens the settings window. The constructor localizes the texts and applies
 * right-to-left layout, and the OK button stays disabled until the path box holds text. Browse
 * fills that box, and every change to it re-runs the enable check. OK deserializes the chosen
 * file, writes it to the fixed settings path, reports and logs the outcome, starts the scheduler
 * and swaps the open settings windows for a new SettingsMainForm. A load that returns false or
 * throws shows an error, brings back the general settings window and logs a failed import.
 */
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.Scheduler;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Controller;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Resources;
using System.Windows.Forms;
using static Jalrovik.CounterTool.Controller.StringController;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CoreServices.Services.Configuration;

namespace Jalrovik.CounterTool.Gui.Settings
{
    public partial class UserBrowseForm : Form
    {
        /// <summary>
        /// Static, so every instance shares it; each constructor reassigns it from the common
        /// resource manager before any lookup.
        /// </summary>
        public static ResourceManager resmgr;
        /// <summary>
        /// Set only by Browse; the OK handler reads the text box instead, so a path typed by hand
        /// is imported too.
        /// </summary>
        string fileName;
        /// <summary>
        /// Passed by ref to LoadData, which receives the deserialized settings through it.
        /// </summary>
        private CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();
        public UserBrowseForm()
        {
            InitializeComponent();
            resmgr = CommonStringResourceManager.StringResourceManager;
            // Runs after InitializeComponent because it reads the controls; with the empty text
            // box the OK button starts disabled.
            DisableNextButton();
            SetRtlView();
            // Overwrites the designer's fixed English texts with resource strings for the current
            // UI culture.
            GetLocalization();
        }

        public void SetRtlView()
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                RightToLeft = System.Windows.Forms.RightToLeft.Yes;
                RightToLeftLayout = true;
            }
        }

        public void GetLocalization()
        {
            Text = resmgr.GetString("counter_monitor");
            btn_browse.Text = resmgr.GetString("btn_browse");
            btn_cancel.Text = resmgr.GetString("btn_cancel");
            btn_ok.Text = resmgr.GetString("btn_ok");
            label_selectConfig.Text = resmgr.GetString("label_selectConfig");
            label_configFile.Text = resmgr.GetString("label_configFile");
        }

        private void btn_browse_Click(object sender, EventArgs e)
        {
            // This local dialog hides the designer's openFileDialog field and is disposed when the
            // using block ends.
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                // The resource string must use the "description|pattern" filter form, or setting
                // Filter throws.
                openFileDialog.Filter = resmgr.GetString("label_configfiletype");
                openFileDialog.FilterIndex = 1;
                openFileDialog.Multiselect = false;

                // On cancel neither the path nor the text box changes; on OK, setting the text
                // fires TextChanged, which enables OK.
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fileName = openFileDialog.FileName;
                    inpt_browse_file.Text = fileName;
                }
            }
        }

        /*
         * This method finds the open form with the given form name and closes it.
         */
        public void CloseOpenedForms(String formName)
        {
            // Matches by Form.Name, which the designer sets to the type name, and closes only the
            // first match.
            Form f = Application.OpenForms.Cast<Form>().Where(x => x.Name == formName).FirstOrDefault();
            if (f != null)
            {
                f.Close();
                f = null;
            }
        }

        /*
        * This method finds the open form with the given form name and shows it.
        */
        public void ShowOpenedForm(String formName)
        {
            Form f = Application.OpenForms.Cast<Form>().Where(x => x.Name == formName).FirstOrDefault();
            if (f != null)
            {
                f.Show();
            }
        }

        /*
         * This method will return true if a form with given form name is already open.
         */
        public bool OpenedForm(String formName)
        {
            // True when any open form has that name.
            Form f = Application.OpenForms.Cast<Form>().Where(x => x.Name == formName).FirstOrDefault();
            if (f != null)
            {
                return true;
            }
            else
                return false;
        }

        public void DisableNextButton()
        {
            // Only an empty box disables OK; a box holding just spaces still enables it.
            if (String.IsNullOrEmpty(this.inpt_browse_file.Text))
                this.btn_ok.Enabled = false;
            else
                this.btn_ok.Enabled = true;
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(this.inpt_browse_file.Text))
            {
                try
                {
                    var directory = Path.GetDirectoryName(this.inpt_browse_file.Text);
                    // Deserialize file and store data in "loadedSettings" Class Object.
                    if (DataController.LoadData<CounterMonitorSettingsData>(ref loadedSettings, this.inpt_browse_file.Text))
                    {
                        // The imported settings are saved to the fixed file built from the
                        // APP_DATA folder and settings file name constants.
                        string settingsXmlPath = FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                        DataController.SaveData(loadedSettings, settingsXmlPath, true);
                        // Right-to-left cultures get right-aligned, RTL-reading message boxes; the
                        // same split repeats for each message below.
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("successful_settings_configuration"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("successful_settings_configuration"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }

                        // Logs a successful import using string IDs from GetStringId rather than
                        // translated text.
                        DataController.LogEventRecord(new LogEvent { DateAndTime = DataController.GetDate(), Type = LogEvent.EventType.CLI, History = GetStringId("event_log_import"), UpdateHistory = GetStringId("event_log_import_configfile"), Result = GetStringId("event_log_success_result") });
                        // The scheduler is started only after the imported settings have been
                        // saved.
                        StartScheduler();
                        // Hiding first removes this window at once; the closes then shut this
                        // browse form and any open settings windows by name, so the settings UI is
                        // rebuilt from the new SettingsMainForm.
                        this.Hide();
                        CloseOpenedForms(typeof(UserBrowseForm).Name);
                        CloseOpenedForms(typeof(SettingsMainForm).Name);
                        CloseOpenedForms(typeof(UserGeneralSettings).Name);
                        // The using block disposes the new settings window once its modal loop
                        // ends.
                        using (var settingsMainDialog = new SettingsMainForm(false))
                        {
                            settingsMainDialog.Owner = ParentForm;
                            settingsMainDialog.FormBorderStyle = FormBorderStyle.FixedDialog;
                            settingsMainDialog.ShowDialog();
                        }
                    }
                    else
                    {
                        // LoadData returned false, so nothing was saved and the scheduler was not
                        // started.
                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Does nothing when no general settings window is open.
                        this.ShowOpenedForm(typeof(UserGeneralSettings).Name);
                        DataController.LogEventRecord(new LogEvent { DateAndTime = DataController.GetDate(), Type = LogEvent.EventType.CLI, History = GetStringId("event_log_import"), UpdateHistory = GetStringId("event_log_import_configfile"), Result = GetStringId("event_log_error_result") });
                    }
                }
                catch
                {
                    // Any exception in the try block ends here, including one thrown after the
                    // settings file was already saved.
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    this.ShowOpenedForm(typeof(UserGeneralSettings).Name);
                    DataController.LogEventRecord(new LogEvent { DateAndTime = DataController.GetDate(), Type = LogEvent.EventType.CLI, History = GetStringId("event_log_import"), UpdateHistory = GetStringId("event_log_import_configfile"), Result = GetStringId("event_log_error_result") });
                }
            }
        }

        // Starts schedule sending
        void StartScheduler()
        {
            // Instance of scheduler gets the job
            ScheduledSending scheduler = new ScheduledSending();
            // Handler starts scheduler
            scheduler.Start();
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Keeps the OK button state in step with the path text on every edit, including text set
        /// by Browse.
        /// </summary>
        private void inpt_browse_file_TextChanged(object sender, EventArgs e)
        {
            DisableNextButton();
        }
    }
}
