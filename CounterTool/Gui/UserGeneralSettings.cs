/*
 * Edits the schedule for sending counter files: the interval (daily, weekly or monthly), time of
 * day, weekday and day of month, held in a GeneralSettingsSchedulingValue. The constructor fills
 * the combo boxes and loads saved values if the settings file exists. It then sets loaded to true
 * and only afterwards stores the SettingsMainForm reference. Handlers write control values into
 * generalSettingsValue and, once loaded is true, ask the main form to re-evaluate its OK button
 * with that value. Setting selections in LoadValues fires those handlers while loaded is false,
 * which keeps them from reaching main before it is assigned.
 */
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Gui.Settings;
using Jalrovik.CoreServices.Services.Configuration;
using log4net;
using System;
using System.Data;
using System.Globalization;
using System.Resources;
using System.Text;
using System.Windows.Forms;

namespace Jalrovik.CounterTool.Gui
{
    /// <summary>
    /// User representation. GUI. Sending schedule.
    /// </summary>
    public partial class UserGeneralSettings : UserControl
    {
        public static ResourceManager resmgr;

        /// <summary>
        /// A default instance exists so the handlers have an object to write to when no settings
        /// file is present. LoadValues may replace it.
        /// </summary>
        private GeneralSettingsSchedulingValue generalSettingsValue = new GeneralSettingsSchedulingValue();
        private CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();
        /// <summary>
        /// False during construction. Handlers check it to skip updating main, and the date and
        /// time handlers also skip storing values.
        /// </summary>
        private bool loaded = false;
        private SettingsMainForm main;
        private static readonly ILog logger = LogManager.GetLogger("cntrMntr.log");

        public GeneralSettingsSchedulingValue GeneralSettingsValue
        {
            get { return generalSettingsValue; }
            set { generalSettingsValue = value; }
        }

        public object Integer { get; private set; }

        public UserGeneralSettings(SettingsMainForm main)
        {
            InitializeComponent();
            resmgr = Jalrovik.CoreServices.Common.Localization.CommonStringResourceManager.StringResourceManager;
            FormatDateTimePicker();
            AddComboBoxItems();
            // Without a settings file, the combo boxes keep no selection (index -1) and the picker
            // keeps its designer value.
            if (DataController.CheckFileSettingsExist())
            {
                LoadValues();
            }
            // Set before main is assigned at the end of the constructor.
            loaded = true;
            SetRtlView();
            GetLocalization();
            this.main = main;
        }

        /// <summary>
        /// Set RTL view of the UserControl according to System culture.
        /// </summary>
        public void SetRtlView()
        {
            if (System.Globalization.CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                this.RightToLeft = RightToLeft.Yes;
                panel1.RightToLeft = RightToLeft.Yes;
            }
        }

        /// <summary>
        /// List order matters because indexes are cast directly to enums. Interval items must
        /// follow the SendingInterval values. Weekdays start at Sunday to match DayOfWeek, where
        /// Sunday is 0 and Saturday is 6.
        /// </summary>
        public void AddComboBoxItems()
        {
            cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_daily"));
            cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_weekly"));
            cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_monthly"));


            cmb_day.Items.Add(resmgr.GetString("value_weekday_sun"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_mon"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_tues"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_wed"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_thurs"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_fri"));
            cmb_day.Items.Add(resmgr.GetString("value_weekday_sat"));
        }
        public void GetLocalization()
        {
            lbl_sendingSettings.Text = (resmgr.GetString("lbl_sendingSettings"));
            lbl_sendingInterval.Text = (resmgr.GetString("lbl_sendingInterval"));
            lbl_time.Text = (resmgr.GetString("lbl_time"));
            lbl_day.Text = (resmgr.GetString("lbl_day"));
            lbl_date.Text = (resmgr.GetString("lbl_date"));
            btn_import.Text = (resmgr.GetString("event_log_import"));
            Label_ConfigFile.Text = resmgr.GetString("lbl_update_using_config_file");
        }

        public void FormatDateTimePicker()
        {
            dateTimePicker_time.Format = DateTimePickerFormat.Custom;
            // Replaces the designer's Time format with a 24-hour hour:minute display, since only
            // hour and minute are stored.
            dateTimePicker_time.CustomFormat = "HH:mm";
            dateTimePicker_time.ShowUpDown = true;
        }
        public void LoadValues()
        {
            // If loading fails, generalSettingsValue keeps its current value.
            if (DataController.LoadData<CounterMonitorSettingsData>(ref loadedSettings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
            {
                generalSettingsValue = loadedSettings.GeneralSettingsSchedulingValue;

            }
            if (generalSettingsValue != null)
            {
                // Each assignment fires its SelectedIndexChanged handler while loaded is false.
                // The day and interval handlers still write back into generalSettingsValue.
                cmb_day.SelectedIndex = (int)generalSettingsValue.Day;
                cmb_sendingInterval.SelectedIndex = (int)generalSettingsValue.SendingInterval;
                // Date is stored as 1..31 and the list holds 31 items indexed 0..30, so a stored
                // 15 selects index 14.
                cmb_date.SelectedIndex = generalSettingsValue.Date - 1;
                DateTime currentDateTime = DateTime.Now;
                // Uses today's date with the stored hour and minute and zero seconds, since only
                // hour and minute are read back.
                dateTimePicker_time.Value = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, generalSettingsValue.Hour, generalSettingsValue.Minute, 0);
            }
        }
        /// <summary>
        /// Beállítja az időzítésnél látható opciókat.
        /// </summary>
        public void EnableDisableSendSettings(bool time, bool day, bool date)
        {
            // Each label is enabled together with its input control.
            lbl_time.Enabled = dateTimePicker_time.Enabled = time;
            lbl_day.Enabled = cmb_day.Enabled = day;
            lbl_date.Enabled = cmb_date.Enabled = date;
        }

        private void cmb_sendingInterval_SelectedIndexChanged(object sender, EventArgs e)
        {
            generalSettingsValue.SendingInterval = (SendingInterval)cmb_sendingInterval.SelectedIndex;
            switch (cmb_sendingInterval.SelectedIndex)
            {
                case (int)SendingInterval.DAILY: EnableDisableSendSettings(true, false, false); break;
                case (int)SendingInterval.WEEKLY: EnableDisableSendSettings(true, true, false); break;
                // For example, MONTHLY enables time and date but disables the weekday.
                case (int)SendingInterval.MONTHLY: EnableDisableSendSettings(true, false, true); break;
                default: break;
            }
            // Reuses the time handler so that, once loaded, the picker's hour and minute are
            // stored and the OK button is re-evaluated after an interval change.
            dateTimePicker_time_ValueChanged(sender, e);
            if (loaded)
            {
                EnableDisableOkButton();
            }
        }

        private void cmb_day_SelectedIndexChanged(object sender, EventArgs e)
        {
            // For example, index 1 becomes DayOfWeek.Monday. This assignment runs even while
            // loading.
            generalSettingsValue.Day = (DayOfWeek)cmb_day.SelectedIndex;
            if (loaded)
            {
                EnableDisableOkButton();
            }

        }

        private void dateTimePicker_time_ValueChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                generalSettingsValue.Hour = dateTimePicker_time.Value.Hour;
                generalSettingsValue.Minute = dateTimePicker_time.Value.Minute;
                EnableDisableOkButton();
            }
        }

        private void btn_import_Click(object sender, EventArgs e)
        {
            try
            {
                using (UserBrowseForm browse = new UserBrowseForm())
                {
                    // The browse dialog is owned by the form hosting this control. Any exception
                    // from showing it is logged and reported as an import error.
                    browse.Owner = this.ParentForm;
                    browse.FormBorderStyle = FormBorderStyle.FixedDialog;
                    browse.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                logger.Error("UserGeneralSettings.btn_import_Click: " + ex.Message);

                if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
                {
                    MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
                }
                else
                {
                    MessageBox.Show(resmgr.GetString("error_import_config"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        public void EnableDisableOkButton()
        {
            // Passes the current schedule so the main form can decide whether OK is enabled. main
            // is assigned only at the end of the constructor.
            main.EnableDisableOkButton(generalSettingsValue);
        }

        private void cmb_date_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (loaded)
            {
                // List index 0 maps to day 1 of the month.
                generalSettingsValue.Date = cmb_date.SelectedIndex + 1;
                EnableDisableOkButton();
            }
        }
    }
}
