/*
 * A settings panel hosted by SettingsMainForm for the counter file format and the sending
 * schedule: interval, time, weekday and day of month. The constructor fills the combo boxes, then
 * applies the stored settings if the settings file exists, or defaults otherwise. It then sets
 * loaded, after which each control's change handler writes into generalSettingsValue and passes it
 * to the host to update its OK button. The interval choice decides which of time, day and date are
 * enabled. A button opens the EventLogs dialog modally.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Globalization;
using Jalrovik.CoreServices.Common.Localization;

using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CoreServices.Services.Configuration;

using Core = Jalrovik.CoreServices.Services.Configuration;

namespace Jalrovik.CounterTool.Gui
{
  public class GeneralSettings : UserControl
  {
    #region --- VARIABLES ---
    /// <summary>
    /// False during construction; most change handlers do nothing until it is set, so selecting the
    /// initial values neither writes to the schedule nor calls the host, whose reference is
    /// assigned only at the end of the constructor.
    /// </summary>
    bool loaded = false;
    public static ResourceManager resmgr;

    /// <summary>
    /// Working copy of the schedule: replaced by the stored one on load, updated by the change
    /// handlers and exposed through GeneralSettingsValue.
    /// </summary>
    GeneralSettingsSchedulingValue generalSettingsValue = new GeneralSettingsSchedulingValue();
    /// <summary>
    /// Filled by DataController.LoadData through its ref parameter.
    /// </summary>
    CounterMonitorSettingsData loadedSettings = new CounterMonitorSettingsData();

    int[] valueList = new int[3];
    SettingsMainForm main;
    private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");

    private System.ComponentModel.IContainer components;
    private Panel panel1;
    private Label lbl_day;
    private Label lbl_time;
    private Label lbl_sendingInterval;
    private Label lbl_sendingSettings;
    private Label lbl_fileFormat;
    private Button btn_view;
    private Label lbl_eventLog;
    private Panel pnl_sendingSettings;
    private ComboBox cmb_day;
    private ComboBox cmb_sendingInterval;
    private Label lbl_date;
    private ComboBox cmb_fileFormat;
    private DateTimePicker dateTimePicker_time;
    private ComboBox cmb_date;
    #endregion

    #region --- CONSTRUCTOR ---          
    public GeneralSettings(SettingsMainForm main)
    {
      InitializeComponent();
      resmgr = CommonStringResourceManager.StringResourceManager;

      // Items must be present before an index is selected, since selecting an index beyond the
      // item list throws; cmb_fileFormat and cmb_date get their items in InitializeComponent.
      FormatDateTimePicker();
      AddComboBoxItems();
      if (DataController.CheckFileSettingsExist())
      {
        LoadValues();
      }
      else
      {
        SetDefaultValues();
      }

      loaded = true;
      SetRtlView();
      GetLocalization();      
      this.main = main;
    }
    #endregion

    #region --- METHODS ---
    public void SetRtlView()
    {
      if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
      {
        this.RightToLeft = RightToLeft.Yes;
        this.panel1.RightToLeft = RightToLeft.Yes;
      }
    }

    /// <summary>
    /// Indexes are cast straight to the enums, so item order must follow them: interval daily,
    /// weekly, monthly, and days Sunday first, matching DayOfWeek, where Sunday is 0 and Saturday
    /// is 6.
    /// </summary>
    public void AddComboBoxItems()
    {
      this.cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_daily"));
      this.cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_weekly"));
      this.cmb_sendingInterval.Items.Add(resmgr.GetString("value_sending_interval_monthly"));

      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_sun"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_mon"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_tues"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_wed"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_thurs"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_fri"));
      this.cmb_day.Items.Add(resmgr.GetString("value_weekday_sat"));
    }

    public void GetLocalization()
    {
      lbl_fileFormat.Text = resmgr.GetString("lbl_fileFormat");
      lbl_sendingSettings.Text = resmgr.GetString("lbl_sendingSettings");
      lbl_sendingInterval.Text = resmgr.GetString("lbl_sendingInterval");
      lbl_time.Text = resmgr.GetString("lbl_time");
      lbl_day.Text = resmgr.GetString("lbl_day");
      lbl_date.Text = resmgr.GetString("lbl_date");
      lbl_eventLog.Text = resmgr.GetString("lbl_eventLog");
      btn_view.Text = resmgr.GetString("btn_view");
    }

    public void FormatDateTimePicker()
    {
      this.dateTimePicker_time.Format = DateTimePickerFormat.Custom;
      // 24-hour hours and minutes edited with spin buttons; this replaces the designer's Time
      // format.
      this.dateTimePicker_time.CustomFormat = "HH:mm";
      this.dateTimePicker_time.ShowUpDown = true;
    }

    public void LoadValues()
    {
      // The stored scheduling value is taken over only when LoadData returns true; otherwise the
      // default-constructed one remains. It is null-checked below because the stored value may be
      // null.
      if (DataController.LoadData(ref this.loadedSettings, Core.FinalDefinition.APP_DATA + Core.FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
      {
        this.generalSettingsValue = this.loadedSettings.GeneralSettingsSchedulingValue;
      }

      if (this.generalSettingsValue != null)
      {
        this.cmb_fileFormat.SelectedIndex = (int)this.generalSettingsValue.CounterFileFormat;
        this.cmb_day.SelectedIndex = (int)this.generalSettingsValue.Day;
        this.cmb_sendingInterval.SelectedIndex = (int)this.generalSettingsValue.SendingInterval;
        // Date is stored 1-based, e.g. day 15 selects index 14.
        this.cmb_date.SelectedIndex = this.generalSettingsValue.Date - 1;

        DateTime currentDateTime = DateTime.Now; // CONVERT int to DateTime 
        // Only hour and minute matter; today's date just carries them, with seconds set to 0.
        this.dateTimePicker_time.Value = new DateTime(currentDateTime.Year, currentDateTime.Month, currentDateTime.Day, this.generalSettingsValue.Hour, this.generalSettingsValue.Minute, 0);
      }
    }

    public void SetDefaultValues()
    {
      this.cmb_fileFormat.SelectedIndex = (int)FileFormat.CSV;
      // Index 1 is Monday, because the day list starts with Sunday.
      this.cmb_day.SelectedIndex = (int)DayOfWeek.Monday;
      // This fires the interval handler, which, unlike the other handlers, writes the interval and
      // enables fields even before loaded is set.
      this.cmb_sendingInterval.SelectedIndex = (int)SendingInterval.DAILY;
      this.cmb_date.SelectedIndex = 0;
      // Hour and minute are copied by hand because the picker's change handler ignores changes
      // before loaded is set.
      generalSettingsValue.Hour = this.dateTimePicker_time.Value.Hour;
      generalSettingsValue.Minute = this.dateTimePicker_time.Value.Minute;
    }
    #endregion

    #region --- EVENTS ---
    /// <summary>
    /// Any exception from building or showing the dialog, including loading its grid, is logged and
    /// reported in a localized error box; right-to-left cultures get right-aligned, right-to-left
    /// reading options.
    /// </summary>
    private void btn_view_Click(object sender, EventArgs e)
    {
      try
      {
        using (EventLogs eventLogsForm = new EventLogs())
        {
          eventLogsForm.Owner = this.ParentForm;
          eventLogsForm.FormBorderStyle = FormBorderStyle.FixedDialog;
          eventLogsForm.ShowDialog();
        }
      }
      catch (Exception ex)
      {
        logger.Error("GeneralSettings.btn_view_Click: " + ex.Message);

        if (CultureInfo.CurrentUICulture.TextInfo.IsRightToLeft)
        {
          MessageBox.Show(resmgr.GetString("error_event_log"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.RightAlign | MessageBoxOptions.RtlReading);
        }
        else
        {
          MessageBox.Show(resmgr.GetString("error_event_log"), resmgr.GetString("counter_monitor"), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
      }
    }

    public void EnableDisableSendSettings(bool time, bool day, bool date)
    {
      // Each flag enables or disables a label together with its control.
      this.lbl_time.Enabled = this.dateTimePicker_time.Enabled = time;
      this.lbl_day.Enabled = this.cmb_day.Enabled = day;
      this.lbl_date.Enabled = this.cmb_date.Enabled = date;
    }

    private void cmb_sendingInterval_SelectedIndexChanged(object sender, EventArgs e)
    {
      this.generalSettingsValue.SendingInterval = (SendingInterval)this.cmb_sendingInterval.SelectedIndex;

      // Daily enables only the time; weekly adds the weekday; monthly adds the day of month.
      switch (this.cmb_sendingInterval.SelectedIndex)
      {
        case (int)SendingInterval.DAILY:
          EnableDisableSendSettings(true, false, false);
          break;

        case (int)SendingInterval.WEEKLY:
          EnableDisableSendSettings(true, true, false);
          break;

        case (int)SendingInterval.MONTHLY:
          EnableDisableSendSettings(true, false, true);
          break;
      }

      // Guarded because the host reference is not yet assigned during construction.
      if (this.loaded)
      {
        EnableDisableOkButton();
      }
    }

    private void cmb_day_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (loaded)
      {
        this.generalSettingsValue.Day = (DayOfWeek)this.cmb_day.SelectedIndex;
        EnableDisableOkButton();
      }
    }

    private void dateTimePicker_time_ValueChanged(object sender, EventArgs e)
    {
      if (loaded)
      {
        this.generalSettingsValue.Hour = this.dateTimePicker_time.Value.Hour;
        this.generalSettingsValue.Minute = this.dateTimePicker_time.Value.Minute;
        EnableDisableOkButton();
      }
    }

    private void cmb_fileFormat_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (loaded)
      {
        this.generalSettingsValue.CounterFileFormat = (FileFormat)this.cmb_fileFormat.SelectedIndex;
        EnableDisableOkButton();
      }
    }

    private void cmb_date_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (loaded)
      {
        // Index 0 becomes day 1, so the 31 items map to days 1 through 31.
        this.generalSettingsValue.Date = this.cmb_date.SelectedIndex + 1;
        EnableDisableOkButton();
      }
    }

    /// <summary>
    /// Hands the current schedule to the host form, which sets its OK button state from it.
    /// </summary>
    public void EnableDisableOkButton()
    {
      this.main.EnableDisableOkButton(this.generalSettingsValue);
    }
    #endregion

    #region --- PROPERTIES ---
    /// <summary>
    /// The setter replaces the object but does not update the controls.
    /// </summary>
    public GeneralSettingsSchedulingValue GeneralSettingsValue
    {
      get { return generalSettingsValue; }
      set { this.generalSettingsValue = value; }
    }

    public object Integer { get; private set; }
    #endregion

    #region --- DESIGNER ---
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneralSettings));
      this.panel1 = new System.Windows.Forms.Panel();
      this.btn_view = new System.Windows.Forms.Button();
      this.lbl_eventLog = new System.Windows.Forms.Label();
      this.pnl_sendingSettings = new System.Windows.Forms.Panel();
      this.dateTimePicker_time = new System.Windows.Forms.DateTimePicker();
      this.cmb_day = new System.Windows.Forms.ComboBox();
      this.cmb_sendingInterval = new System.Windows.Forms.ComboBox();
      this.lbl_date = new System.Windows.Forms.Label();
      this.lbl_sendingSettings = new System.Windows.Forms.Label();
      this.lbl_sendingInterval = new System.Windows.Forms.Label();
      this.lbl_day = new System.Windows.Forms.Label();
      this.lbl_time = new System.Windows.Forms.Label();
      this.cmb_fileFormat = new System.Windows.Forms.ComboBox();
      this.lbl_fileFormat = new System.Windows.Forms.Label();
      this.cmb_date = new System.Windows.Forms.ComboBox();
      this.panel1.SuspendLayout();
      this.pnl_sendingSettings.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.btn_view);
      this.panel1.Controls.Add(this.lbl_eventLog);
      this.panel1.Controls.Add(this.pnl_sendingSettings);
      this.panel1.Controls.Add(this.cmb_fileFormat);
      this.panel1.Controls.Add(this.lbl_fileFormat);
      resources.ApplyResources(this.panel1, "panel1");
      this.panel1.Name = "panel1";
      // 
      // btn_view
      // 
      resources.ApplyResources(this.btn_view, "btn_view");
      this.btn_view.Name = "btn_view";
      this.btn_view.UseVisualStyleBackColor = true;
      this.btn_view.Click += new System.EventHandler(this.btn_view_Click);
      // 
      // lbl_eventLog
      // 
      resources.ApplyResources(this.lbl_eventLog, "lbl_eventLog");
      this.lbl_eventLog.Name = "lbl_eventLog";
      // 
      // pnl_sendingSettings
      // 
      this.pnl_sendingSettings.Controls.Add(this.cmb_date);
      this.pnl_sendingSettings.Controls.Add(this.dateTimePicker_time);
      this.pnl_sendingSettings.Controls.Add(this.cmb_day);
      this.pnl_sendingSettings.Controls.Add(this.cmb_sendingInterval);
      this.pnl_sendingSettings.Controls.Add(this.lbl_date);
      this.pnl_sendingSettings.Controls.Add(this.lbl_sendingSettings);
      this.pnl_sendingSettings.Controls.Add(this.lbl_sendingInterval);
      this.pnl_sendingSettings.Controls.Add(this.lbl_day);
      this.pnl_sendingSettings.Controls.Add(this.lbl_time);
      resources.ApplyResources(this.pnl_sendingSettings, "pnl_sendingSettings");
      this.pnl_sendingSettings.Name = "pnl_sendingSettings";
      // 
      // dateTimePicker_time
      // 
      this.dateTimePicker_time.Format = System.Windows.Forms.DateTimePickerFormat.Time;
      resources.ApplyResources(this.dateTimePicker_time, "dateTimePicker_time");
      this.dateTimePicker_time.Name = "dateTimePicker_time";
      this.dateTimePicker_time.ShowUpDown = true;
      this.dateTimePicker_time.ValueChanged += new System.EventHandler(this.dateTimePicker_time_ValueChanged);
      // 
      // cmb_day
      // 
      this.cmb_day.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_day.FormattingEnabled = true;
      resources.ApplyResources(this.cmb_day, "cmb_day");
      this.cmb_day.Name = "cmb_day";
      this.cmb_day.SelectedIndexChanged += new System.EventHandler(this.cmb_day_SelectedIndexChanged);
      // 
      // cmb_sendingInterval
      // 
      this.cmb_sendingInterval.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_sendingInterval.FormattingEnabled = true;
      resources.ApplyResources(this.cmb_sendingInterval, "cmb_sendingInterval");
      this.cmb_sendingInterval.Name = "cmb_sendingInterval";
      this.cmb_sendingInterval.SelectedIndexChanged += new System.EventHandler(this.cmb_sendingInterval_SelectedIndexChanged);
      // 
      // lbl_date
      // 
      resources.ApplyResources(this.lbl_date, "lbl_date");
      this.lbl_date.Name = "lbl_date";
      // 
      // lbl_sendingSettings
      // 
      resources.ApplyResources(this.lbl_sendingSettings, "lbl_sendingSettings");
      this.lbl_sendingSettings.Name = "lbl_sendingSettings";
      // 
      // lbl_sendingInterval
      // 
      resources.ApplyResources(this.lbl_sendingInterval, "lbl_sendingInterval");
      this.lbl_sendingInterval.Name = "lbl_sendingInterval";
      // 
      // lbl_day
      // 
      resources.ApplyResources(this.lbl_day, "lbl_day");
      this.lbl_day.Name = "lbl_day";
      // 
      // lbl_time
      // 
      resources.ApplyResources(this.lbl_time, "lbl_time");
      this.lbl_time.Name = "lbl_time";
      // 
      // cmb_fileFormat
      // 
      this.cmb_fileFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_fileFormat.FormattingEnabled = true;
      this.cmb_fileFormat.Items.AddRange(new object[] {
        resources.GetString("cmb_fileFormat.Items"),
        resources.GetString("cmb_fileFormat.Items1")});
      resources.ApplyResources(this.cmb_fileFormat, "cmb_fileFormat");
      this.cmb_fileFormat.Name = "cmb_fileFormat";
      this.cmb_fileFormat.SelectedIndexChanged += new System.EventHandler(this.cmb_fileFormat_SelectedIndexChanged);
      // 
      // lbl_fileFormat
      // 
      resources.ApplyResources(this.lbl_fileFormat, "lbl_fileFormat");
      this.lbl_fileFormat.Name = "lbl_fileFormat";
      // 
      // cmb_date
      // 
      this.cmb_date.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cmb_date.FormattingEnabled = true;
      this.cmb_date.Items.AddRange(new object[] {
        resources.GetString("cmb_date.Items"),
        resources.GetString("cmb_date.Items1"),
        resources.GetString("cmb_date.Items2"),
        resources.GetString("cmb_date.Items3"),
        resources.GetString("cmb_date.Items4"),
        resources.GetString("cmb_date.Items5"),
        resources.GetString("cmb_date.Items6"),
        resources.GetString("cmb_date.Items7"),
        resources.GetString("cmb_date.Items8"),
        resources.GetString("cmb_date.Items9"),
        resources.GetString("cmb_date.Items10"),
        resources.GetString("cmb_date.Items11"),
        resources.GetString("cmb_date.Items12"),
        resources.GetString("cmb_date.Items13"),
        resources.GetString("cmb_date.Items14"),
        resources.GetString("cmb_date.Items15"),
        resources.GetString("cmb_date.Items16"),
        resources.GetString("cmb_date.Items17"),
        resources.GetString("cmb_date.Items18"),
        resources.GetString("cmb_date.Items19"),
        resources.GetString("cmb_date.Items20"),
        resources.GetString("cmb_date.Items21"),
        resources.GetString("cmb_date.Items22"),
        resources.GetString("cmb_date.Items23"),
        resources.GetString("cmb_date.Items24"),
        resources.GetString("cmb_date.Items25"),
        resources.GetString("cmb_date.Items26"),
        resources.GetString("cmb_date.Items27"),
        resources.GetString("cmb_date.Items28"),
        resources.GetString("cmb_date.Items29"),
        resources.GetString("cmb_date.Items30")});
      resources.ApplyResources(this.cmb_date, "cmb_date");
      this.cmb_date.Name = "cmb_date";
      this.cmb_date.SelectedIndexChanged += new System.EventHandler(this.cmb_date_SelectedIndexChanged);
      // 
      // GeneralSettings
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.panel1);
      resources.ApplyResources(this, "$this");
      this.Name = "GeneralSettings";
      this.panel1.ResumeLayout(false);
      this.panel1.PerformLayout();
      this.pnl_sendingSettings.ResumeLayout(false);
      this.pnl_sendingSettings.PerformLayout();
      this.ResumeLayout(false);
    }
    #endregion
  }
}
