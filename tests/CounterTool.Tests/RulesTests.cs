using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using Jalrovik.CoreServices.Common;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.Scheduler;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Gui;
using Jalrovik.Device.Controller.DeviceController;
using Xunit;

namespace CounterTool.Tests
{
    /// <summary>
    /// The rules the Counter Monitor rests on: schedule times, data files, device kinds, USB failures.
    /// </summary>
    public class RulesTests
    {
        /// <summary>
        /// Daily: a time already past today moves to tomorrow, and a later time stays today.
        /// Weekly: from Friday 09:00 a Monday setting gives the coming Monday, and a Friday setting
        /// gives the next Friday. Monthly: date 31 falls back to the last day of a shorter month,
        /// so from the 31st the next sending is the 28th.
        /// </summary>
        [Theory]
        [InlineData(SendingInterval.DAILY, DayOfWeek.Monday, 1, "08:30", "2025-01-10 09:00", "2025-01-11 08:30")]
        [InlineData(SendingInterval.DAILY, DayOfWeek.Monday, 1, "10:00", "2025-01-10 09:00", "2025-01-10 10:00")]
        [InlineData(SendingInterval.WEEKLY, DayOfWeek.Monday, 1, "08:00", "2025-01-10 09:00", "2025-01-13 08:00")]
        [InlineData(SendingInterval.WEEKLY, DayOfWeek.Friday, 1, "08:00", "2025-01-10 09:00", "2025-01-17 08:00")]
        [InlineData(SendingInterval.MONTHLY, DayOfWeek.Monday, 5, "08:00", "2025-01-10 09:00", "2025-02-05 08:00")]
        [InlineData(SendingInterval.MONTHLY, DayOfWeek.Monday, 31, "08:00", "2025-01-31 09:00", "2025-02-28 08:00")]
        public void NextSendingTime_FollowsTheInterval(SendingInterval interval, DayOfWeek day, int date, string time, string after, string expected)
        {
            // Only the hour and minute of this parsed value are used.
            DateTime at = DateTime.ParseExact(time, "HH:mm", CultureInfo.InvariantCulture);
            GeneralSettingsSchedulingValue schedule = new GeneralSettingsSchedulingValue { SendingInterval = interval, Day = day, Date = date, Hour = at.Hour, Minute = at.Minute };

            // The reference time is passed in place of the current time, so the result does not
            // depend on when the test runs.
            DateTime next = ScheduledSending.GetNextSendingTime(schedule, DateTime.ParseExact(after, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture));

            Assert.Equal(DateTime.ParseExact(expected, "yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture), next);
        }

        [Theory]
        [InlineData(null)]
        [InlineData("not xml")]
        public void LoadData_MissingOrUnreadableFile_ReturnsFalseAndKeepsTheData(string content)
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            if (content != null)
            {
                File.WriteAllText(path, content);
            }
            LogHistory data = new LogHistory();
            LogHistory before = data;

            Assert.False(DataController.LoadData(ref data, path));
            // On failure LoadData must leave the caller's reference untouched, neither nulled nor
            // replaced by a new object.
            Assert.Same(before, data);
            File.Delete(path);
        }

        [Fact]
        public void SaveData_CreatesAMissingFolderOnlyWhenAsked()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string path = Path.Combine(folder, "settings.xml");
            CounterMonitorSettingsData data = new CounterMonitorSettingsData();
            data.ServerSettings.FolderPath = "counters";

            // With false, SaveData does not create the folder. With true it does, and the file
            // then loads back.
            Assert.Throws<DirectoryNotFoundException>(() => DataController.SaveData(data, path, false));
            DataController.SaveData(data, path, true);

            // On success LoadData replaces the null with the object it read.
            CounterMonitorSettingsData loaded = null;
            Assert.True(DataController.LoadData(ref loaded, path));
            Assert.Equal("counters", loaded.ServerSettings.FolderPath);
            Directory.Delete(folder, true);
        }

        [Theory]
        [InlineData("Jalrovik PA2000 GX", true, false)]
        [InlineData("Jalrovik MA2000 GX", false, false)]
        [InlineData("Jalrovik MA2000F GX", false, true)]
        public void ModelHandler_TellsTheDeviceKindFromTheDriverName(string driverName, bool printer, bool fax)
        {
            Assert.Equal(printer, ModelHandler.Instance.IsPrinterDevice(driverName));
            Assert.Equal(fax, ModelHandler.Instance.IsDeviceFAXCapable(driverName));
        }

        [Fact]
        public void UsbController_WithoutTheStatusMonitor_ReturnsItsFailureValues()
        {
            // ApplicationData is static and shared by every test, so it is set before the
            // controller is built. Tests in this assembly never run in parallel.
            ApplicationData.DeviceName = "Jalrovik MA2000 GX";
            ApplicationData.IsPrinterModel = false;
            USBDeviceController usb = new USBDeviceController();

            Assert.Equal("Offline", usb.GetDeviceStatus());
            Assert.Null(usb.GetSerialNumber());
            Assert.True(usb.GetPrintCount() < 0);
            Assert.Null(usb.GetScanCount());
            ApplicationData.IsPrinterModel = true;
            // IsPrinterModel is read when GetScanCount is called, not when the controller is
            // built: the same instance gives null for a non-printer model and an empty string once
            // the flag is true.
            Assert.Equal(string.Empty, usb.GetScanCount());
        }

        [Fact]
        public void WaitingForm_WorkThatFails_DoesNotEndTheDialogWithOK()
        {
            DialogResult result = DialogResult.None;
            Ui.Run(() =>
            {
                using (WaitingForm waiting = new WaitingForm(() => { throw new IOException(); }))
                {
                    result = waiting.ShowDialog();
                }
            });
            // Only OK is ruled out. No closeDialog is given, so the form must end on its own after
            // the work fails, or Run's three-minute wait fails.
            Assert.NotEqual(DialogResult.OK, result);
        }

        [Fact]
        public void LoginLdap_WithAnEmptyPassword_IsRefused()
        {
            UserValue user = new UserValue { Hostname = "127.0.0.1", Port = "3389", UserDN = "cn=admin,dc=jalrovik,dc=test", Password = "", Searchbase = "dc=jalrovik,dc=test" };
            // LDAP treats a simple bind with a DN and an empty password as an unauthenticated bind
            // that a server may accept, so it has to be refused.
            Assert.False(UserController.LoginLdap(ref user));
        }
    }
}
