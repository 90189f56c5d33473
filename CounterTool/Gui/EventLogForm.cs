using System;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Controller;

namespace Jalrovik.CounterTool.Gui
{
    /// <summary>
    /// Details of one event log record, with the sending schedule before and after a settings change.
    /// </summary>
    public partial class EventLogForm : Form
    {
        public static ResourceManager resmgr;

        /// <summary>
        /// Order must stay Sunday to Saturday. Entries are indexed by (int)Day, which matches the
        /// DayOfWeek values 0 to 6 and the cmb_day item order in GeneralSettings.
        /// </summary>
        private static readonly string[] weekdayKeys =
        {
            "value_weekday_sun", "value_weekday_mon", "value_weekday_tues", "value_weekday_wed",
            "value_weekday_thurs", "value_weekday_fri", "value_weekday_sat"
        };

        private readonly LogEvent logEvent;

        public EventLogForm(LogEvent logEvent)
        {
            // resmgr and logEvent must be set before GetLocalization and ShowEvent, which both
            // read them.
            InitializeComponent();
            resmgr = CommonStringResourceManager.StringResourceManager;
            this.logEvent = logEvent;
            SetRtlView();
            GetLocalization();
            ShowEvent();
        }

        public void SetRtlView()
        {
            if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
            {
                RightToLeft = RightToLeft.Yes;
                RightToLeftLayout = true;
                listView_settings.RightToLeftLayout = true;
            }
        }

        public void GetLocalization()
        {
            Text = resmgr.GetString("lbl_event_details");
            lbl_type.Text = resmgr.GetString("lbl_type");
            lbl_dateTime.Text = resmgr.GetString("lbl_date_and_time");
            lbl_event.Text = resmgr.GetString("lbl_event");
            lbl_details.Text = resmgr.GetString("lbl_details");
            lbl_result.Text = resmgr.GetString("lbl_result");
            columnHeader_old.Text = resmgr.GetString("lbl_old_settings");
            columnHeader_new.Text = resmgr.GetString("lbl_new_settings");
            btn_ok.Text = resmgr.GetString("btn_ok");
        }

        private void ShowEvent()
        {
            // The key is the lower-cased enum name appended to "event_type_", so renaming a Type
            // member needs a matching resource key.
            lbl_typeValue.Text = resmgr.GetString("event_type_" + logEvent.Type.ToString().ToLowerInvariant());
            lbl_dateTimeValue.Text = logEvent.DateAndTime;
            lbl_eventValue.Text = GetText(logEvent.History);
            lbl_detailsValue.Text = GetText(logEvent.UpdateHistory);
            lbl_resultValue.Text = GetText(logEvent.Result);

            // Either side may be null on its own, and a null side shows empty cells. The list
            // stays empty only when both are null or LogEventDetails is null.
            GeneralSettingsSchedulingValue oldSettings = logEvent.LogEventDetails == null ? null : logEvent.LogEventDetails.OldLogEvent;
            GeneralSettingsSchedulingValue newSettings = logEvent.LogEventDetails == null ? null : logEvent.LogEventDetails.NewLogEvent;
            if (oldSettings == null && newSettings == null)
            {
                return;
            }

            AddSettingsRow("lbl_fileFormat", oldSettings, newSettings, s => s.CounterFileFormat.ToString());
            AddSettingsRow("lbl_sendingInterval", oldSettings, newSettings, s => resmgr.GetString("value_sending_interval_" + s.SendingInterval.ToString().ToLowerInvariant()));
            AddSettingsRow("lbl_day", oldSettings, newSettings, s => resmgr.GetString(weekdayKeys[(int)s.Day]));
            AddSettingsRow("lbl_date", oldSettings, newSettings, s => s.Date.ToString());
            // Pads both parts to two digits, so hour 7 and minute 5 show as "07:05".
            AddSettingsRow("lbl_time", oldSettings, newSettings, s => string.Format("{0:00}:{1:00}", s.Hour, s.Minute));
        }

        private void AddSettingsRow(string labelKey, GeneralSettingsSchedulingValue oldSettings, GeneralSettingsSchedulingValue newSettings, Func<GeneralSettingsSchedulingValue, string> value)
        {
            ListViewItem item = new ListViewItem(resmgr.GetString(labelKey));
            item.SubItems.Add(oldSettings == null ? string.Empty : value(oldSettings));
            item.SubItems.Add(newSettings == null ? string.Empty : value(newSettings));
            listView_settings.Items.Add(item);
        }

        /// <summary>
        /// An empty key from StringController gives empty text instead of a resource lookup.
        /// </summary>
        private static string GetText(int? id)
        {
            string key = StringController.GetString(id);
            return key.Length == 0 ? string.Empty : resmgr.GetString(key);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
