/*
 * Hosts the settings dialog: a non-admin user edits only the general scheduling settings, while an
 * admin also edits server settings on a second tab and can export both into a separate
 * configuration file. The tab controls report edits back through CompareSendSettings and
 * EnableDisableOkButton, which turn OK on or off by comparing the entered values with the settings
 * file. OK runs SaveUserDataSettings directly or SaveAdminDataSettings inside a WaitingForm.
 * Results come back through the change, isError, testConnectionError and serverSettingsChanged
 * fields, which btn_ok_Click then reads to decide on messages, event-log records and restarting
 * the scheduler.
 */
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.Scheduler;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterTool.Controller;
using System;
using System.Globalization;
using System.IO;
using System.Resources;
using System.Windows.Forms;

namespace Jalrovik.CounterTool.Gui
{
    public partial class SettingsMainForm : Form
    {
        #region AttributesObjects
        /// <summary>
        /// Reused as the ref target of every DataController.LoadData call, so it holds whatever the
        /// settings file contained at the most recent comparison or save.
        /// </summary>
        CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();

        /// <summary>
        /// Only the admin constructor path fills generalSettings and serverSettings, and only the
        /// non-admin path fills userGeneralSettings (see SettingsMainForm_Load), so each is null in
        /// the other mode.
        /// </summary>
        private GeneralSettings generalSettings;

        /** User General Settings class instance. */
        private UserGeneralSettings userGeneralSettings;

        /** Server Settings class instance. */
        private ServerSettings serverSettings;

        /// <summary>
        /// Static, so these before/after values are shared by every instance of the form; the save
        /// methods set them and btn_ok_Click attaches them as OldLogEvent/NewLogEvent in the
        /// event-log detail.
        /// </summary>
        private static GeneralSettingsSchedulingValue oldGeneralSettings;
        private static GeneralSettingsSchedulingValue newGeneralSettings;
        private static ServerSettingsData oldServerSettings;

        /// <summary>
        /// Used by SaveUserDataSettings to record read and save failures.
        /// </summary>
        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

        #endregion

        #region Attributes

        /*! ResourceManager instance. */
        public static ResourceManager resmgr;

        /*! Boolean that indicates if the settings were checked. */
        private bool filledSettings = false;

        /*! boolean qui indique si une description des actions saisies pour l'historique. */
        private bool change = false;

        /** Boolean that indicates if error occurred. */
        private bool isError = false;

        /** Boolean that indicates if admin user. */
        private bool isAdmin = false;

        /** Boolean that indicates if server settings was saved. */
        private bool serverSettingsChanged = false;

        /** Boolean that indicates if the test connection failed. */
        private bool testConnectionError = false;

        #endregion

        #region Constructor

        /*!
        * \fn SettingsMainForm()
        * \brief Constructeur de la fenêtere de configuration.
        */

        /**
         * \fn public SettingsMainForm()
         * \brief the constructeur of the settings windows.
         */
        public SettingsMainForm()
        {
            // The designer setup must run first, because SetRtlView and GetLocalization write to
            // controls that InitializeComponent creates.
            InitializeComponent();
            SetRtlView();
            // resmgr is static and public, so every construction reassigns the same shared manager
            // before GetLocalization reads from it.
            resmgr = CommonStringResourceManager.StringResourceManager;
            GetLocalization();
        }

        /// <summary>
        /// Mirrors both the form and the tab control for right-to-left UI cultures; the message
        /// boxes elsewhere check the same culture flag to add RightAlign and RtlReading.
        /// </summary>
        public void SetRtlView()
        {
            // Reads the current UI culture at construction time, so a culture change later on does
            // not re-mirror an open form.
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                RightToLeft = RightToLeft.Yes;
                this.RightToLeftLayout = true;

                tabControl_settings.RightToLeft = RightToLeft.Yes;
                tabControl_settings.RightToLeftLayout = true;
            }
        }


        /*!
        * \fn SettingsMainForm(bool isAdmin)
        * \brief Constructeur de la fenêtre de reglage.
        * \param isAdmin boolean qui indique que l'utilisateur est un Jalrovik admin.
        */

        /**
         * \fn 
         * \brief Settings main form constructor.
         * @param isAdmin boolean that indicates if the user is admin.
         */
        public SettingsMainForm(bool isAdmin)
        {
            // Unlike the parameterless constructor, this one sets resmgr before SetRtlView;
            // neither step depends on the other.
            InitializeComponent();

            resmgr = CommonStringResourceManager.StringResourceManager;

            // isAdmin picks which controls SettingsMainForm_Load builds and which save path
            // btn_ok_Click takes.
            this.isAdmin = isAdmin;

            // Exporting a configuration file needs the server settings tab, which only admins get,
            // so the export button is shown only to them.
            if (!isAdmin)
            {
                btn_generate_config_file.Visible = false;
            }
            else
            {
                btn_generate_config_file.Visible = true;
            }
            SetRtlView();
            GetLocalization();
            // OK starts disabled and is enabled only by CompareSendSettings or
            // EnableDisableOkButton once the entered values differ from the saved ones.
            btn_ok.Enabled = false;
        }

        #endregion

        #region Methods
        /*!
         * \fn public void GetLocalization()
         * \brief Traitement de La Gestion de la Localisation.
         */
        /**
         * \fn 
         * \brief ("1" Localisation Treatment Management).
         */
        public void GetLocalization()
        {
            // Overrides any text from the designer resources with strings from the shared resource
            // manager.
            btn_cancel.Text = resmgr.GetString("btn_cancel");
            btn_generate_config_file.Text = resmgr.GetString("btn_generate_config_file");
            btn_ok.Text = resmgr.GetString("btn_ok");

            // The window title reuses the settings button's string key.
            this.Text = resmgr.GetString("btn_settings");
        }

        /*!
         * \fn private void SettingsMainForm_Load(object sender, EventArgs e)
         * \brief evenement appeler au chargement de la fenêtre de reglages.
         */

        /**
         * \fn 
         * \brief Event triggered when loading the settings form.
         */
        private void SettingsMainForm_Load(object sender, EventArgs e)
        {

            // The tab contents are built at load time rather than in the designer, so a non-admin
            // never gets a server settings page created.
            if (!isAdmin)
            {
                userGeneralSettings = new UserGeneralSettings(this);
                userGeneralSettings.Dock = DockStyle.Fill;

                // Tab index 0 always exists because the designer adds tabPage_General; both modes
                // put their general settings control there.
                TabPage generalTabPage = tabControl_settings.TabPages[0];
                generalTabPage.Text = resmgr.GetString("tabPage_General");
                generalTabPage.Controls.Add(userGeneralSettings);
            }
            else
            {

                // Each settings control receives this form, filling the whole tab page through
                // Dock.Fill.
                generalSettings = new GeneralSettings(this);
                generalSettings.Dock = DockStyle.Fill;

                TabPage generalTabPage = tabControl_settings.TabPages[0];
                generalTabPage.Text = resmgr.GetString("tabPage_General");
                generalTabPage.Controls.Add(generalSettings);

                serverSettings = new ServerSettings(this);
                serverSettings.Dock = DockStyle.Fill;

                // The constructor's literal caption is overwritten right away by the localized
                // string on the next line.
                TabPage serverTabPage = new TabPage("Server settings");
                serverTabPage.Text = resmgr.GetString("tabPage_Server_Settings");

                serverTabPage.UseVisualStyleBackColor = true;
                serverTabPage.Controls.Add(serverSettings);
                // Added after the general page, so the server page sits at index 1; ValidateInputs
                // and the error branches that set SelectedIndex = 1 depend on that position.
                tabControl_settings.TabPages.Add(serverTabPage);

            }
        }

        /*!
        * \fn private void btn_ok_Click(object sender, EventArgs e)
        * \brief evenement appeler au moment de click sur le button "ok"
        */

        /**
        * \fn 
        * \brief Event called at the time of clicking on the "ok" button
        */
        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Clears both flags before either save path, so stale results from an earlier click or
            // export cannot decide this click's outcome.
            change = isError = false;

            if (isAdmin)
            {
                // The admin save runs as a delegate handed to a modal WaitingForm; its outcome is
                // read only after ShowDialog returns, through isError, change and
                // testConnectionError.
                using (WaitingForm wf = new WaitingForm(SaveAdminDataSettings))
                {
                    wf.ShowDialog(this);
                }

                // isError is false only when inputs validated, the connection test passed and no
                // exception reached SaveAdminDataSettings' catch.
                if (!isError)
                {
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("successful_saved_settings"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("successful_saved_settings"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    // Clears the warning image on the main window, then starts a scheduler for the
                    // saved settings.
                    RefreshMainForm();
                    StartScheduler();

                    // change is true only when SaveAdminDataSettings found the general scheduling
                    // values differed from the file, or no previous values were loaded, so only
                    // then is a general-settings event recorded with its old/new detail.
                    if (change)
                    {
                        LogEvent logEvent = new LogEvent();
                        logEvent.DateAndTime = DataController.GetDate();
                        logEvent.Type = LogEvent.EventType.EVENT;
                        logEvent.History = StringController.GetStringId("event_log_update_settings");
                        logEvent.Result = StringController.GetStringId("event_log_success_result");
                        logEvent.UpdateHistory = null;
                        logEvent.LogEventDetails = new LogEventDetail();
                        logEvent.LogEventDetails.OldLogEvent = oldGeneralSettings;
                        logEvent.LogEventDetails.NewLogEvent = newGeneralSettings;


                        DataController.LogEventRecord(logEvent);
                    }

                    // serverSettingsChanged is set by EnableDisableOkButton() and not by the save
                    // itself, so this event is recorded whenever a server edit was reported, even
                    // if the saved server data matched the file.
                    if (serverSettingsChanged)
                    {
                        LogEvent logEvent = new LogEvent();
                        logEvent.DateAndTime = DataController.GetDate();
                        logEvent.Type = LogEvent.EventType.EVENT;
                        logEvent.History = StringController.GetStringId("event_log_update_settings");
                        logEvent.Result = StringController.GetStringId("event_log_success_result");
                        logEvent.UpdateHistory = StringController.GetStringId("tabPage_Server_Settings");
                        logEvent.LogEventDetails = new LogEventDetail();

                        DataController.LogEventRecord(logEvent);
                    }

                    // After a successful save the form treats its current values as saved: OK goes
                    // back to disabled and both change flags are reset.
                    btn_ok.Enabled = false;
                    change = serverSettingsChanged = false;
                }
                else
                {
                    // testConnectionError is set only by FilledAllSettings, so it separates a
                    // failed connection test from empty fields or an exception during the save.
                    if (testConnectionError)
                    {
                        // Switches to the server tab, where ValidateInputs has shown the warning
                        // images or the connection fields to recheck are.
                        tabControl_settings.SelectedIndex = 1;

                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }

                        // Only a failed connection test writes an error event; the invalid-data
                        // branch below shows a message but logs nothing.
                        LogEvent logEvent = new LogEvent();
                        logEvent.DateAndTime = DataController.GetDate();
                        logEvent.Type = LogEvent.EventType.EVENT;
                        logEvent.History = StringController.GetStringId("event_log_update_settings");
                        logEvent.Result = StringController.GetStringId("event_log_error_result");
                        logEvent.UpdateHistory = StringController.GetStringId("tabPage_Server_Settings");

                        DataController.LogEventRecord(logEvent);
                    }
                    else
                    {
                        tabControl_settings.SelectedIndex = 1;

                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                // In the user path SaveUserDataSettings shows its own success and error messages,
                // so this handler only restarts the scheduler and logs.
                if (!isError)
                {
                    // Sets change to true only if the file was read, the values differed and the
                    // save finished without throwing.
                    SaveUserDataSettings();

                    if (change)
                    {
                        // The user path restarts the scheduler only when something was saved,
                        // unlike the admin path, which starts it after every successful save.
                        StartScheduler();

                        LogEvent logEvent = new LogEvent();
                        logEvent.DateAndTime = DataController.GetDate();
                        logEvent.Type = LogEvent.EventType.EVENT;
                        logEvent.History = StringController.GetStringId("event_log_update_settings");
                        logEvent.Result = StringController.GetStringId("event_log_success_result");
                        logEvent.LogEventDetails = new LogEventDetail();
                        logEvent.LogEventDetails.OldLogEvent = oldGeneralSettings;
                        logEvent.LogEventDetails.NewLogEvent = newGeneralSettings;

                        DataController.LogEventRecord(logEvent);
                    }

                    // OK is disabled after any attempt in the user path, including one where the
                    // file could not be read or the save threw.
                    btn_ok.Enabled = false;
                }
            }
        }
        /// <summary>
        /// Builds a new ScheduledSending on each call and starts it; nothing here keeps or stops a
        /// scheduler from an earlier call.
        /// </summary>
        private void StartScheduler()
        {
            var sendScheduling = new ScheduledSending();
            sendScheduling.Start();
        }
        /**
         * \fn 
         * \brief Save User settings.
         */
        private void SaveUserDataSettings()
        {
            // Reset first so that a failed read or an unchanged value leaves change false and
            // btn_ok_Click skips its logging.
            change = false;

            // Loads the current file so that only the general scheduling part is replaced and the
            // server settings already in it are written back unchanged.
            if (DataController.LoadData(ref loadedSettings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
            {
                try
                {
                    // The old value is captured before overwriting so it can be compared and also
                    // logged as the event's OldLogEvent.
                    oldGeneralSettings = loadedSettings.GeneralSettingsSchedulingValue;
                    loadedSettings.GeneralSettingsSchedulingValue = userGeneralSettings.GeneralSettingsValue;
                    newGeneralSettings = loadedSettings.GeneralSettingsSchedulingValue;

                    // Save values.
                    if (!oldGeneralSettings.ToString().Equals(loadedSettings.GeneralSettingsSchedulingValue.ToString()))
                    {
                        // Values are compared through their ToString output, so they count as
                        // equal exactly when those strings match; an unchanged value writes
                        // nothing and shows no message.
                        string settingsFilePath = FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                        DataController.SaveData(loadedSettings, settingsFilePath);

                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("successful_saved_settings"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("successful_saved_settings"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                        // Set only after SaveData returns, so a throwing save leaves change false
                        // and the catch reports the error instead.
                        change = true;
                    }
                }
                catch (Exception ex)
                {
                    // isError is set here but the user branch of btn_ok_Click clears and checks it
                    // before this method runs, so the flag is not read after this point in the
                    // user path.
                    isError = true;
                    logger.Error("SettingsMainForm.SaveUserDataSettings: " + ex.Message);

                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // LoadData returning false means the settings file could not be read; nothing is
                // saved and change stays false.
                logger.Error("SettingsMainForm.SaveUserDataSettings: the settings file could not be read");

                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                {
                    MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /**
         * \fn 
         * \brief Save Admin settings.
         */
        private void SaveAdminDataSettings()
        {
            // Runs inside WaitingForm, so results are returned only through change, isError,
            // testConnectionError and the static old/new fields.
            change = false;

            try
            {
                isError = false;

                // FilledAllSettings validates the server fields and tests the connection; if
                // either fails nothing is saved and isError tells btn_ok_Click to report it.
                if (!FilledAllSettings())
                {
                    isError = true;
                }
                else
                {
                    // Save values.
                    if (DataController.LoadData(ref loadedSettings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                    {
                        // If the file cannot be read, these static fields keep whatever they
                        // already hold, and the null check below depends on that value.
                        oldGeneralSettings = loadedSettings.GeneralSettingsSchedulingValue;
                        oldServerSettings = loadedSettings.ServerSettings;
                    }

                    // A fresh settings object is built from both tabs, so the whole file is
                    // replaced with what the dialog shows instead of being patched.
                    CounterMonitorSettingsData settingsData = new CounterMonitorSettingsData();

                    // newGeneralSettings is read from generalSettings.GeneralSettingsValue a
                    // second time, separately from the value stored in settingsData.
                    settingsData.GeneralSettingsSchedulingValue = generalSettings.GeneralSettingsValue;
                    newGeneralSettings = generalSettings.GeneralSettingsValue;
                    settingsData.ServerSettings = serverSettings.ServerSettingsData;

                    // With no previous general settings available, the file is always written and
                    // counted as a change.
                    if (oldGeneralSettings != null)
                    {
                        if (!oldGeneralSettings.ToString().Equals(settingsData.GeneralSettingsSchedulingValue.ToString()))
                        {
                            string settingsFilePath = CoreServices.Services.Configuration.FinalDefinition.APP_DATA + CoreServices.Services.Configuration.FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                            DataController.SaveData(settingsData, settingsFilePath);

                            // A general settings difference saves both parts in one write; in this
                            // case the server comparison below is skipped because the same write
                            // already stores the server data.
                            change = true;
                        }
                        else if (oldServerSettings == null || !oldServerSettings.ToString().Equals(settingsData.ServerSettings.ToString()))
                        {
                            // Server-only differences are saved without setting change, so
                            // btn_ok_Click logs them through serverSettingsChanged and not as a
                            // general-settings event.
                            string settingsFilePath = CoreServices.Services.Configuration.FinalDefinition.APP_DATA + CoreServices.Services.Configuration.FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                            DataController.SaveData(settingsData, settingsFilePath);
                        }
                    }
                    else
                    {
                        // Example: on first use, when the file could not be loaded and
                        // oldGeneralSettings was never set, this branch writes the file and sets
                        // change to true.
                        string settingsFilePath = CoreServices.Services.Configuration.FinalDefinition.APP_DATA + CoreServices.Services.Configuration.FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
                        DataController.SaveData(settingsData, settingsFilePath);

                        change = true;
                    }
                }
            }
            catch (System.Exception)
            {
                // Any exception from validation, the connection test or a save ends up here as a
                // generic error, with testConnectionError left at whatever FilledAllSettings set.
                isError = true;
            }
        }

        /**
         * \fn 
         * \brief Refresh main form interface.
         */
        public void RefreshMainForm()
        {
            // Requires the form named CounterMainForm to be open and to hold a direct child
            // control named picBox_warning, since both lookups are dereferenced straight away.
            PictureBox picbox_warning = Application.OpenForms["CounterMainForm"].Controls["picBox_warning"] as PictureBox;
            picbox_warning.Visible = false;
        }

        /**
         * \fn public bool FilledAllSettings()
         * \brief Verify if all settings was filled .
         */
        public bool FilledAllSettings()
        {
            // Both flags are reset at the start so callers see only the result of this check.
            testConnectionError = false;
            filledSettings = true;

            // The connection test runs only when all four server fields are non-empty;
            // testConnectionError is set only when that test fails.
            if (ValidateInputs())
            {
                if (!TestConnection()) // Test connection to the server. 
                {
                    testConnectionError = true;
                    return false;
                }
            }
            else
            {
                return false;
            }

            return true;
        }

        /**
         * \fn public bool TestConnection()
         * \brief Test connection to the server .
         */
        public bool TestConnection()
        {
            // Builds a UNC path from the server tab, for example host " srv01 " and folder "drop"
            // give \\srv01\drop; the host and user name are trimmed but the folder and password
            // are passed as entered.
            SendFileController scontroller = new SendFileController();

            string directory = @"\\" + serverSettings.ServerSettingsData.IPaddress.Trim() + @"\" + serverSettings.ServerSettingsData.FolderPath;
            string username = serverSettings.ServerSettingsData.Username.Trim();
            string password = serverSettings.ServerSettingsData.Password;

            return scontroller.TestConnection(directory, username, password);
        }

        private bool ValidateInputs()
        {
            bool returnValue = true;

            // Assumes the admin layout: the server page at tab index 1 with the ServerSettings
            // control as its first child, which SettingsMainForm_Load sets up.
            ServerSettings serverSettingsPage = tabControl_settings.TabPages[1].Controls[0] as ServerSettings;

            // IP address or server name.
            if (String.IsNullOrEmpty(serverSettingsPage.TextBox_IP.Text.Trim()))
            {
                // Each check both shows and hides its warning image, so all four fields are
                // checked on every call and a field fixed since the last attempt loses its marker.
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_IP, true);
                returnValue = false; // Return false if input is empty
            }
            else
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_IP, false);
            }

            // Save Folder.
            if (String.IsNullOrEmpty(serverSettingsPage.TextBox_Folder.Text.Trim()))
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Folder, true);
                returnValue = false; // Return false if input is empty
            }
            else
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Folder, false);
            }

            // Username.
            if (String.IsNullOrEmpty(serverSettingsPage.TextBox_Username.Text.Trim()))
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Username, true);
                returnValue = false; // Return false if input is empty
            }
            else
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Username, false);
            }

            // Password.
            if (String.IsNullOrEmpty(serverSettingsPage.TextBox_Password.Text)) // do not trim password because it may have spaces on its other characters.
            {
                // A password made only of spaces passes this check, because only an empty string
                // is rejected.
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Password, true);
                returnValue = false; // Return false if input is empty
            }
            else
            {
                ThreadHelperClass.DisplayPictureBox(this, serverSettingsPage.PictureBox_Password, false);
            }

            // false if any of the four fields was empty; the result does not say which.
            return returnValue;
        }

        /*!
        * \fn private void btn_generate_config_file_Click(object sender, EventArgs e)
        * \brief evenement appeler au moment de click sur le btn_generate_config_file.
        */

        /**
        * \fn 
        * \brief Event called when generating a config file.
        */
        private void btn_generate_config_file_Click(object sender, EventArgs e)
        {
            // Validation and the connection test for the export run in a modal WaitingForm; the
            // file is chosen and written only after it closes and isError is checked.
            using (WaitingForm wf = new WaitingForm(GenerateConfigurationFile))
            {
                wf.ShowDialog(this);
            }

            // The error handling repeats btn_ok_Click's: switch to the server tab and show either
            // the connection or the invalid-data message.
            if (isError)
            {
                if (testConnectionError)
                {
                    tabControl_settings.SelectedIndex = 1;

                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_server_connection_failed"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
                else
                {
                    tabControl_settings.SelectedIndex = 1;

                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                // Cancelling the save dialog writes nothing and logs nothing.
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The export is taken from the current values on both tabs, not from the saved
                    // settings file, so unsaved edits are included.
                    CounterMonitorSettingsData settingsData = new CounterMonitorSettingsData();

                    settingsData.GeneralSettingsSchedulingValue = generalSettings.GeneralSettingsValue;
                    settingsData.ServerSettings = serverSettings.ServerSettingsData;

                    try
                    {
                        // Writes to the user-chosen path; the extra false argument is the only
                        // difference from the SaveData calls that write the application's own
                        // settings file.
                        DataController.SaveData(settingsData, saveFileDialog.FileName, false);

                        // Recorded as an INFORMATION event, unlike settings saves which use EVENT.
                        DataController.LogEventRecord(new LogEvent()
                        {
                            DateAndTime = DataController.GetDate(),
                            Type = LogEvent.EventType.INFORMATION,
                            UpdateHistory = StringController.GetStringId("event_log_export_configfile"),
                            History = StringController.GetStringId("event_log_export"),
                            Result = StringController.GetStringId("event_log_success_result"),
                        });
                    }
                    catch (Exception)
                    {
                        // A failed write is logged with an error result, the same as the
                        // validation failure logged in GenerateConfigurationFile.
                        LogEvent logEvent = new LogEvent();
                        logEvent.DateAndTime = DataController.GetDate();
                        logEvent.Type = LogEvent.EventType.INFORMATION;
                        logEvent.UpdateHistory = StringController.GetStringId("event_log_export_configfile");

                        logEvent.History = StringController.GetStringId("event_log_export");
                        logEvent.Result = StringController.GetStringId("event_log_error_result");

                        DataController.LogEventRecord(logEvent);

                        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                        {
                            MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                        }
                        else
                        {
                            MessageBox.Show(resmgr.GetString("error_invalid_data"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        // Returning here keeps the success message below from showing after a
                        // failed write.
                        return;
                    }

                    // Reached only after SaveData returned without throwing.
                    if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                    {
                        MessageBox.Show(resmgr.GetString("successful_config_file_generation"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                    }
                    else
                    {
                        MessageBox.Show(resmgr.GetString("successful_config_file_generation"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
            }
        }

        /**
         * \fn 
         * \brief Generate Configuration File.
         */
        private void GenerateConfigurationFile()
        {
            // Only isError is set here; testConnectionError comes from FilledAllSettings, which
            // btn_generate_config_file_Click reads to choose its message.
            isError = false;

            // An export that fails validation or the connection test is logged here, so the click
            // handler only has to show the message.
            if (!FilledAllSettings())
            {
                isError = true;
                LogEvent logEvent = new LogEvent();
                logEvent.DateAndTime = DataController.GetDate();
                logEvent.Type = LogEvent.EventType.INFORMATION;
                logEvent.UpdateHistory = StringController.GetStringId("event_log_export_configfile");
                logEvent.History = StringController.GetStringId("event_log_export");
                logEvent.Result = StringController.GetStringId("event_log_error_result");

                DataController.LogEventRecord(logEvent);
            }
        }

        /*!
        * \fn private void btn_cancel_Click(object sender, EventArgs e)
        * \brief evenement appeler au moment de click sur le button "Cancel"
        */

        /**
         * \fn 
         * \brief Event called at the time of clicking on the "Cancel" button.
         */
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            // Closes without saving; nothing entered in the tabs is written.
            this.Close();
        }
        /*!
        * \fn public void EnableDisableOkButton()
        * \brief Permet d'activer ou de désactiver le button OK en vérifiant si il'y a un changement.
        * \
        */

        /**
         * \fn public void EnableDisableOkButton()
         * \brief Allows you to activate or deactivate the OK button by checking if there is a change.
         */
        public void EnableDisableOkButton()
        {
            // Enables OK unconditionally and marks the server settings as edited, which stops
            // CompareSendSettings from disabling OK again and makes a successful admin save log a
            // server-settings event.
            btn_ok.Enabled = true;
            serverSettingsChanged = true;
        }

        /*!
        * \fn public void CompareSendSettings(GeneralSettingsSchedulingValue generalSettingsValue)
        * \brief Permet d'activer ou de désactiver le button OK en  en comparant les sendSettings sauvegardées et presentées.
        * \param generalSettingsValue GeneralSettingsSchedulingValue qui passe par référence les sendSettings saisis par l'utilisateur.
        */

        /**
         * \fn public void CompareSendSettings(GeneralSettingsSchedulingValue generalSettingsValue)
         * \brief Allows you to enable or disable the OK button by comparing the saved and displayed sendSettings.
         * @param generalSettingsValue GeneralSettingsSchedulingValue that passes by reference the sendSettings entered by the user.
         */
        public void CompareSendSettings(GeneralSettingsSchedulingValue generalSettingsValue)
        {
            // Every call re-reads the settings file into loadedSettings; if the read fails, OK is
            // enabled so the entered values can still be saved.
            if (DataController.LoadData(ref loadedSettings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
            {
                if (isAdmin)
                {
                    // In admin mode an empty string form of the entered values leaves both the
                    // button and change untouched.
                    if (!string.IsNullOrEmpty(generalSettingsValue.ToString()))
                    {
                        // Values equal to the file only disable OK when no server edit is pending;
                        // otherwise OK stays enabled for the server change.
                        if (generalSettingsValue.ToString().Equals(loadedSettings.GeneralSettingsSchedulingValue.ToString()))
                        {
                            // Example: an admin changes the scheduling and then changes it back;
                            // if the server tab was never edited, OK is disabled again and change
                            // goes back to false.
                            if (!serverSettingsChanged)
                            {
                                change = false;
                                btn_ok.Enabled = false;
                                return;
                            }
                        }
                        else
                        {
                            // A different general value sets change here, before saving;
                            // SaveAdminDataSettings recomputes it during the save.
                            btn_ok.Enabled = true;
                            change = true;
                            return;
                        }
                    }
                }
                else
                {
                    // Check if have a changed value.
                    if (generalSettingsValue.ToString().Equals(loadedSettings.GeneralSettingsSchedulingValue.ToString()))
                    {
                        // In user mode only the button is updated; change is left for
                        // SaveUserDataSettings to set.
                        btn_ok.Enabled = false;
                        return;
                    }

                    // Any difference from the saved value enables OK.
                    btn_ok.Enabled = true;
                    return;
                }
            }
            else
            {
                // Also the path taken in both modes when the file cannot be loaded, so saving is
                // still possible without a readable file.
                btn_ok.Enabled = true;
            }
        }

        /*!
        * \fn public void EnableDisableOkButton(GeneralSettingsSchedulingValue generalSettingsValue)
        * \brief Permet d'activer ou de désactiver le button OK en  en comparant les sendSettings sauvegardées et presentées.
        * \param generalSettingsValue GeneralSettingsSchedulingValue qui passe par référence les sendSettings saisis par l'utilisateur.
        */

        /**
         * \fn public void EnableDisableOkButton(GeneralSettingsSchedulingValue generalSettingsValue)
         * \brief Allows you to enable or disable the OK button by comparing the saved and displayed sendSettings.
         * @param generalSettingsValue GeneralSettingsSchedulingValue that passes by reference the sendSettings entered by the user.
         */
        public void EnableDisableOkButton(GeneralSettingsSchedulingValue generalSettingsValue)
        {
            // Forwards to CompareSendSettings; the overload with no arguments instead reports
            // server edits.
            CompareSendSettings(generalSettingsValue);
        }
        #endregion

    }

    /// <summary>
    /// Utility class to simplify thread code
    /// This class provides a easy way to call a function on a control
    /// in the thread that created the control.
    /// </summary>
    public static class ThreadHelperClass
    {

        /// <summary>
        /// Matches the signature of DisplayPictureBox so the method can wrap itself and be called
        /// again through Invoke.
        /// </summary>
        delegate void DisplayPictureBoxCallback(Form f, Control ctrl, bool display);

        /// <summary>
        /// Show or hide a control
        /// </summary>
        /// <param name="form">calling form</param>
        /// <param name="ctrl">Control to update</param>
        /// <param name="display">true to show the control, false to hide it</param>
        public static void DisplayPictureBox(Form form, Control ctrl, bool display)
        {
            // InvokeRequired required compares the thread ID of the
            // calling thread to the thread ID of the creating thread.
            // If these threads are different, it returns true.
            if (ctrl.InvokeRequired)
            {
                // When called off the UI thread, the same method is called again on the form's
                // thread; there InvokeRequired is false and the else branch does the work.
                DisplayPictureBoxCallback d = new DisplayPictureBoxCallback(DisplayPictureBox);
                // Invoke blocks until the call has finished on the form's thread, so the control
                // is already shown or hidden when DisplayPictureBox returns.
                form.Invoke(d, new object[] { form, ctrl, display });
            }
            else
            {
                // Runs on the thread that owns the control, the only one allowed to change its
                // visibility.
                if (display == true)
                    ctrl.Show();
                else
                    ctrl.Hide();
            }
        }
    }


}
