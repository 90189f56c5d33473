using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Fenvevo.Core.Adaptors;
using Fenvevo.Core.Adaptors.Snmp;
using Jalrovik.CoreServices.Common;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool;
using Jalrovik.CounterTool.Gui;
using Jalrovik.CounterTool.Gui.Settings;
using Xunit;

namespace CounterTool.Tests
{
    /// <summary>
    /// What the Counter Monitor does, each from the program's own screens, against the printer and LDAP stand-ins.
    /// </summary>
    public class CounterMonitorTests : AppDataTest
    {
        private static string[] Rows(CounterMainForm form)
        {
            return Ui.Find<ListView>(form, "listView_Counters").Items.Cast<ListViewItem>()
                .Select(i => i.SubItems[1].Text + " " + i.SubItems[2].Text).ToArray();
        }

        private static CounterMainForm ShowMainForm(string[] args = null)
        {
            CounterMainForm form = new CounterMainForm(args ?? NetworkArgs);
            form.Show();
            return form;
        }

        [Theory]
        [InlineData("en", "127.0.0.2")]
        [InlineData("en", "127.0.0.2_1")]
        [InlineData("xx", "127.0.0.2")]
        public void Start_ShowsStatusSerialAndCountersOfThePrinter(string culture, string portName)
        {
            Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm(new[] { culture, "Jalrovik MA2000 GX", portName, "Jalrovik MA2000 GX" }))
                {
                    Assert.Equal("127.0.0.2", ApplicationData.DeviceIP);
                    Assert.Equal("Ready", Ui.Find<Label>(form, "lbl_deviceStatus").Text);
                    Assert.Equal("Jalrovik MA2000 GX", Ui.Find<Label>(form, "lbl_modelName").Text);
                    Assert.Equal("JLR0001234", ApplicationData.SerialNumber);
                    Assert.Equal(new[] { "Printer 12345", "Scanner 678" }, Rows(form));
                    Assert.True(Ui.Find<PictureBox>(form, "picBox_warning").Visible);
                }
            });
        }

        [Fact]
        public void Refresh_ShowsTheCountersTheDeviceHasNow()
        {
            SnmpAdaptor snmp = (SnmpAdaptor)AdaptorFactory.Instance.GetAdaptor("Snmp");
            SnmpTarget printer = new SnmpTarget(new Hashtable { { "address", "127.0.0.2" } });
            try
            {
                Ui.Run(() =>
                {
                    using (CounterMainForm form = ShowMainForm())
                    {
                        Assert.Equal(0, snmp.SendSet(printer, Jalrovik.CSharp.Common.Models.OID.ScanCount, 'i', "700").ErrorStatus);
                        Ui.Click(form, "btn_refresh");
                        Assert.Equal(new[] { "Printer 12345", "Scanner 700" }, Rows(form));
                    }
                });
            }
            finally
            {
                snmp.SendSet(printer, Jalrovik.CSharp.Common.Models.OID.ScanCount, 'i', "678");
            }
        }

        [Theory]
        [InlineData(FileFormat.CSV)]
        [InlineData(FileFormat.XML)]
        public void Export_WritesTheCountersInTheSetFormatAndRecordsIt(FileFormat format)
        {
            SaveSettings(NewSettings(format));
            string file = null;
            List<string> messages = Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                {
                    Ui.Click(form, "btn_exportFile");
                    file = Ui.Get<string>(form, "fileName");
                }
            });
            try
            {
                Assert.Equal(new[] { "The counter file was saved to your Documents folder." }, messages);
                Assert.EndsWith("." + format.ToString().ToLowerInvariant(), file);
                if (format == FileFormat.CSV)
                {
                    string[] lines = File.ReadAllLines(file);
                    Assert.Equal(new[] { "Device name,Jalrovik MA2000 GX", "Serial number,JLR0001234" }, lines.Take(2));
                    Assert.Equal(new[] { "Function,Total", "Printer,12345", "Scanner,678" }, lines.Skip(3));
                }
                else
                {
                    XElement xml = XElement.Load(file);
                    Assert.Equal("JLR0001234", (string)xml.Element("SerialNumber"));
                    Assert.Equal(new[] { "Printer=12345", "Scanner=678" },
                        xml.Element("Counters").Elements("Counter").Select(c => (string)c.Attribute("Function") + "=" + (string)c.Attribute("Total")));
                }
                AssertEvent(LastEvent(), LogEvent.EventType.UPDATE, "event_log_export", "event_log_success_result");
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("scan-secret", "The counter file was sent to the server.", "event_log_success_result", false)]
        [InlineData("wrong", "The counter file could not be sent to the server.", "event_log_error_result", false)]
        [InlineData("scan-secret", "The counter file could not be sent to the server.", "event_log_error_result", true)]
        public void Send_PutsTheCounterFileIntoTheShareOnlyWithTheRightAccount(string password, string message, string result, bool settingsGone)
        {
            CounterMonitorSettingsData settings = NewSettings(FileFormat.CSV);
            settings.ServerSettings.Password = password;
            SaveSettings(settings);
            string file = null;
            List<string> messages = Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                {
                    if (settingsGone)
                    {
                        File.Delete(SettingsPath);
                    }
                    Ui.Click(form, "btn_send");
                    file = Ui.Get<string>(form, "fileName");
                }
            });
            File.Delete(file);

            Assert.Equal(new[] { message }, messages);
            Assert.Equal(result == "event_log_success_result", File.Exists(Path.Combine(ShareFolder, Path.GetFileName(file))));
            AssertEvent(LastEvent(), LogEvent.EventType.MANUAL_SEND, "event_log_manual_send", result);
        }

        [Fact]
        public void ScheduledSending_AtTheSetTime_PutsTheCounterFileIntoTheShareAndRecordsIt()
        {
            CounterMonitorSettingsData settings = NewSettings(FileFormat.XML);
            DateTime at = DateTime.Now.AddSeconds(75); // the minute that starts 15 to 75 seconds from now
            settings.GeneralSettingsSchedulingValue.Hour = at.Hour;
            settings.GeneralSettingsSchedulingValue.Minute = at.Minute;
            SaveSettings(settings);
            string[] before = Directory.GetFiles(ShareFolder, "*.xml");
            Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                {
                }
            });

            LogEvent sent = null;
            for (int i = 0; i < 100 && sent == null; i++)
            {
                System.Threading.Thread.Sleep(1000);
                sent = DataController.GetEntries()?.LogEventHistory.FirstOrDefault(e => e.Type == LogEvent.EventType.SCHEDULED_SEND);
            }

            Assert.NotNull(sent);
            AssertEvent(sent, LogEvent.EventType.SCHEDULED_SEND, "event_log_scheduled_send", "event_log_success_result");
            Assert.Single(Directory.GetFiles(ShareFolder, "*.xml").Except(before));
        }

        [Fact]
        public void Tray_ClosingHidesTheWindowAndRestoreShowsItAgain()
        {
            Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                {
                    NotifyIcon tray = Ui.Get<NotifyIcon>(form, "sysTray");
                    form.Close();
                    Assert.False(form.Visible);
                    Assert.True(tray.Visible);
                    Ui.Get<ToolStripMenuItem>(form, "miSysTrayRestore").PerformClick();
                    Assert.True(form.Visible);
                    Assert.False(tray.Visible);
                    Assert.Equal(new[] { "Printer 12345", "Scanner 678" }, Rows(form));
                }
            });
        }

        [Fact]
        public void About_ShowsTheVersion()
        {
            string version = null;
            Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                {
                    typeof(CounterMainForm).GetMethod("linkLabel_version_LinkClicked", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(form, new object[] { null, null });
                }
            }, dialog =>
            {
                if (!(dialog is AboutForm))
                {
                    return false;
                }
                version = Ui.Find<Label>(dialog, "lbl_version").Text;
                return true;
            });
            Assert.Equal("Version 1.0.0", version);
        }

        [Fact]
        public void ImportFromTheLauncher_SavesTheConfigFileAsTheSettings()
        {
            string config = Path.GetTempFileName();
            DataController.SaveData(NewSettings(FileFormat.XML, SendingInterval.MONTHLY), config, false);
            bool warningShown = true;
            List<string> messages = Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                using (SettingsLauncher launcher = new SettingsLauncher(false))
                {
                    launcher.Show();
                    Ui.Find<RadioButton>(launcher, "radio_upload_config_file").Checked = true;
                    Ui.Find<TextBox>(launcher, "inpt_browse_file").Text = config;
                    Ui.Click(launcher, "btn_next");
                    warningShown = Ui.Find<PictureBox>(form, "picBox_warning").Visible;
                }
            }, dialog => dialog is SettingsMainForm);
            File.Delete(config);

            Assert.Equal(new[] { "The configuration file was imported." }, messages);
            Assert.False(warningShown);
            CounterMonitorSettingsData saved = null;
            Assert.True(DataController.LoadData(ref saved, SettingsPath));
            Assert.Equal(SendingInterval.MONTHLY, saved.GeneralSettingsSchedulingValue.SendingInterval);
            AssertEvent(LastEvent(), LogEvent.EventType.OUTPUT, "event_log_import", "event_log_success_result");
        }

        [Fact]
        public void ImportFromTheUserScreen_SavesTheConfigFileAsTheSettings()
        {
            string config = Path.GetTempFileName();
            DataController.SaveData(NewSettings(FileFormat.XML, SendingInterval.WEEKLY), config, false);
            bool settingsShown = false;
            List<string> messages = Ui.Run(() =>
            {
                using (UserBrowseForm browse = new UserBrowseForm())
                {
                    browse.Shown += (sender, e) =>
                    {
                        Ui.Find<TextBox>(browse, "inpt_browse_file").Text = config;
                        Ui.Click(browse, "btn_ok");
                    };
                    browse.ShowDialog();
                }
            }, dialog => dialog is SettingsMainForm && (settingsShown = true));
            File.Delete(config);

            Assert.Equal(new[] { "The configuration file was imported." }, messages);
            Assert.True(settingsShown);
            CounterMonitorSettingsData saved = null;
            Assert.True(DataController.LoadData(ref saved, SettingsPath));
            Assert.Equal(SendingInterval.WEEKLY, saved.GeneralSettingsSchedulingValue.SendingInterval);
            AssertEvent(LastEvent(), LogEvent.EventType.CLI, "event_log_import", "event_log_success_result");
        }

        [Fact]
        public void UserSchedule_SavesTheChangedIntervalAndRecordsOldAndNew()
        {
            SaveSettings(NewSettings(FileFormat.CSV));
            List<string> messages = Ui.Run(() =>
            {
                using (SettingsMainForm settings = new SettingsMainForm(false))
                {
                    settings.Show();
                    Ui.Find<ComboBox>(settings, "cmb_sendingInterval").SelectedIndex = (int)SendingInterval.WEEKLY;
                    Assert.True(Ui.Find<Button>(settings, "btn_ok").Enabled);
                    Ui.Click(settings, "btn_ok");
                }
            });

            Assert.Equal(new[] { "The settings were saved." }, messages);
            CounterMonitorSettingsData saved = null;
            Assert.True(DataController.LoadData(ref saved, SettingsPath));
            Assert.Equal(SendingInterval.WEEKLY, saved.GeneralSettingsSchedulingValue.SendingInterval);
            LogEvent logEvent = LastEvent();
            AssertEvent(logEvent, LogEvent.EventType.EVENT, "event_log_update_settings", "event_log_success_result");
            Assert.Equal(SendingInterval.DAILY, logEvent.LogEventDetails.OldLogEvent.SendingInterval);
            Assert.Equal(SendingInterval.WEEKLY, logEvent.LogEventDetails.NewLogEvent.SendingInterval);
        }

        [Fact]
        public void UserSchedule_SettingsFileInUseOrUnreadable_SaysSoAndSavesOnTheNextOK()
        {
            SaveSettings(NewSettings(FileFormat.CSV));
            List<string> messages = Ui.Run(() =>
            {
                using (SettingsMainForm settings = new SettingsMainForm(false))
                {
                    settings.Show();
                    ComboBox interval = Ui.Find<ComboBox>(settings, "cmb_sendingInterval");
                    interval.SelectedIndex = (int)SendingInterval.WEEKLY;
                    using (new FileStream(SettingsPath, FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        Ui.Click(settings, "btn_ok");
                    }
                    File.WriteAllText(SettingsPath, "not xml");
                    interval.SelectedIndex = (int)SendingInterval.MONTHLY;
                    Ui.Click(settings, "btn_ok");
                    SaveSettings(NewSettings(FileFormat.CSV));
                    interval.SelectedIndex = (int)SendingInterval.WEEKLY;
                    Ui.Click(settings, "btn_ok");
                }
            });

            Assert.Equal(new[] { "Some settings are missing or invalid.", "Some settings are missing or invalid.", "The settings were saved." }, messages);
            CounterMonitorSettingsData saved = null;
            Assert.True(DataController.LoadData(ref saved, SettingsPath));
            Assert.Equal(SendingInterval.WEEKLY, saved.GeneralSettingsSchedulingValue.SendingInterval);
        }

        [Theory]
        [InlineData("counters", "The server folder was reached.", "The settings were saved.", "event_log_success_result")]
        [InlineData("missing", "The server folder could not be reached.", "The server folder could not be reached.", "event_log_error_result")]
        public void AdminServerSettings_TestConnectionAndOK_SaveOnlyAShareThatIsReached(string folder, string tested, string saved, string result)
        {
            CounterMonitorSettingsData settings = NewSettings(FileFormat.CSV);
            settings.ServerSettings.FolderPath = "old";
            SaveSettings(settings);
            List<string> messages = Ui.Run(() =>
            {
                using (CounterMainForm form = ShowMainForm())
                using (SettingsMainForm admin = new SettingsMainForm(true))
                {
                    admin.Show();
                    Ui.Find<TabControl>(admin, "tabControl_settings").SelectedIndex = 1;
                    Ui.Find<TextBox>(admin, "txt_folderPath").Text = folder;
                    Ui.Click(admin, "btn_testConnection");
                    Ui.Click(admin, "btn_ok");
                }
            });

            Assert.Equal(new[] { tested, saved }, messages);
            CounterMonitorSettingsData loaded = null;
            Assert.True(DataController.LoadData(ref loaded, SettingsPath));
            Assert.Equal(result == "event_log_success_result" ? folder : "old", loaded.ServerSettings.FolderPath);
            AssertEvent(LastEvent(), LogEvent.EventType.EVENT, "event_log_update_settings", result);
            Assert.Equal(Jalrovik.CounterTool.Controller.StringController.GetStringId("tabPage_Server_Settings"), LastEvent().UpdateHistory);
        }

        [Fact]
        public void GenerateConfigFile_WritesTheAdminSettingsWhereTheAdminSaysAndRecordsIt()
        {
            SaveSettings(NewSettings(FileFormat.XML, SendingInterval.WEEKLY));
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            List<string> messages = Ui.Run(() =>
            {
                using (SettingsMainForm admin = new SettingsMainForm(true))
                {
                    admin.Show();
                    Ui.Click(admin, "btn_generate_config_file");
                }
            }, dialog =>
            {
                // The "Save As" dialog: type the file name and press Save.
                dialog.Controls.OfType<ComboBox>().Single(c => c.GetType() == typeof(ComboBox) && !c.Text.Contains("*")).Text = config;
                dialog.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
                return false;
            });

            CounterMonitorSettingsData generated = null;
            Assert.True(DataController.LoadData(ref generated, config));
            File.Delete(config);
            Assert.Equal(new[] { "The configuration file was generated." }, messages);
            Assert.Equal(SendingInterval.WEEKLY, generated.GeneralSettingsSchedulingValue.SendingInterval);
            Assert.Equal("counters", generated.ServerSettings.FolderPath);
            AssertEvent(LastEvent(), LogEvent.EventType.INFORMATION, "event_log_export", "event_log_success_result");
        }

        [Theory]
        [InlineData("admin-secret", true, "Login successful.")]
        [InlineData("wrong", false, "Login failed. Check the host name, port, user DN, password and search base.")]
        public void AdminLogin_AgainstTheDirectory_OpensTheAdminSettingsOnlyWhenRight(string password, bool loggedIn, string message)
        {
            bool adminSettingsShown = false;
            bool isLogin = !loggedIn;
            List<string> messages = Ui.Run(() =>
            {
                using (AdminLogin login = new AdminLogin(false))
                {
                    login.Show();
                    Ui.Find<TextBox>(login, "textBox_HostName").Text = "127.0.0.1";
                    Ui.Find<NumericUpDown>(login, "numericUD_port").Value = 3389;
                    Ui.Find<TextBox>(login, "textBox_User_DN").Text = "cn=admin,dc=jalrovik,dc=test";
                    Ui.Find<TextBox>(login, "textBox_Password").Text = password;
                    Ui.Find<TextBox>(login, "textBox_SearchBase").Text = "dc=jalrovik,dc=test";
                    Ui.Click(login, "btn_ok");
                    isLogin = login.isLogin;
                }
            }, dialog => adminSettingsShown = dialog is SettingsMainForm);

            Assert.Equal(loggedIn, isLogin);
            Assert.Equal(loggedIn, adminSettingsShown);
            Assert.Equal(new[] { message }, messages);
        }

        [Fact]
        public void EventLog_ListsNewestFirstAndShowsOneEventsDetails()
        {
            GeneralSettingsSchedulingValue oldSchedule = NewSettings(FileFormat.CSV).GeneralSettingsSchedulingValue;
            GeneralSettingsSchedulingValue newSchedule = NewSettings(FileFormat.XML, SendingInterval.WEEKLY).GeneralSettingsSchedulingValue;
            DataController.LogEventRecord(new LogEvent { DateAndTime = "2025/01/01 10:00:00", Type = LogEvent.EventType.MANUAL_SEND, History = 6, Result = 9 });
            DataController.LogEventRecord(new LogEvent
            {
                DateAndTime = "2025/01/02 10:00:00", Type = LogEvent.EventType.EVENT, History = 7, Result = 8,
                LogEventDetails = new LogEventDetail { OldLogEvent = oldSchedule, NewLogEvent = newSchedule }
            });
            string[] rows = null;
            List<string> details = new List<string>();
            Ui.Run(() =>
            {
                using (EventLogs eventLogs = new EventLogs())
                {
                    eventLogs.Show();
                    DataGridView grid = Ui.Find<DataGridView>(eventLogs, "dataGridViewEventLog");
                    rows = grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                    typeof(EventLogs).GetMethod("dataGridViewEventLog_CellMouseClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        .Invoke(eventLogs, new object[] { grid, new DataGridViewCellMouseEventArgs(0, 0, 0, 0, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0)) });
                    Ui.Get<ToolStripMenuItem>(eventLogs, "viewLogDetailsToolStripMenuItem").PerformClick();
                }
            }, dialog =>
            {
                if (!(dialog is EventLogForm))
                {
                    return false;
                }
                details.AddRange(new[] { "lbl_typeValue", "lbl_dateTimeValue", "lbl_eventValue", "lbl_resultValue" }.Select(n => Ui.Find<Label>(dialog, n).Text));
                details.AddRange(Ui.Find<ListView>(dialog, "listView_settings").Items.Cast<ListViewItem>()
                    .Select(i => string.Join("|", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))));
                return true;
            });

            Assert.Equal(new[] { "Settings update|2025/01/02 10:00:00|Success", "Manual sending|2025/01/01 10:00:00|Error" }, rows);
            Assert.Equal(new[] { "Settings", "2025/01/02 10:00:00", "Settings update", "Success" }, details.Take(4));
            Assert.Contains("Counter file format:|CSV|XML", details);
            Assert.Contains("Sending interval:|Daily|Weekly", details);
        }

        [Fact]
        public void EventLog_Refresh_ListsTheEventsRecordedSinceItOpened()
        {
            string[] rows = null;
            Ui.Run(() =>
            {
                using (EventLogs eventLogs = new EventLogs())
                {
                    eventLogs.Show();
                    DataController.LogEventRecord(new LogEvent { DateAndTime = "2025/01/01 10:00:00", Type = LogEvent.EventType.MANUAL_SEND, History = 6, Result = 9 });
                    Ui.Click(eventLogs, "btn_Refresh");
                    rows = Ui.Find<DataGridView>(eventLogs, "dataGridViewEventLog").Rows.Cast<DataGridViewRow>()
                        .Select(r => string.Join("|", r.Cells.Cast<DataGridViewCell>().Select(c => c.Value))).ToArray();
                }
            });

            Assert.Equal(new[] { "Manual sending|2025/01/01 10:00:00|Error" }, rows);
        }
    }
}
