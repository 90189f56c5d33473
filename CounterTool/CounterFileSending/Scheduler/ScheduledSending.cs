/*
 * Keeps one pending sending. Schedule loads the settings, computes the next sending time after a
 * given moment, and arms a one-shot timer whose state is that time. When the timer fires,
 * OnSendingTime checks that this time is still currentSchedule and runs SendCounters. SendCounters
 * reads the device's counters, exports them to a temporary file, copies the file to the server and
 * records the result in the event log; OnSendingTime then schedules again. The timer and
 * currentSchedule are static, shared by all instances and guarded by scheduleLock.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Jalrovik.CoreServices.Common;
using Jalrovik.CoreServices.Common.Localization;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using Jalrovik.CounterTool.Controller;
using Jalrovik.Device.Controller.DeviceController;

namespace Jalrovik.CounterFileSending.Scheduler
{
    /// <summary>
    /// Sends the counter file to the server at the saved time: daily, weekly on the saved day, or monthly on the
    /// saved date (the last day of a shorter month). One schedule per program; each Start() replaces it.
    /// </summary>
    public class ScheduledSending
    {
        #region Attributes

        private static readonly log4net.ILog logger = log4net.LogManager.GetLogger("cntrMntr.log");
        private static readonly object scheduleLock = new object();
        private static Timer timer;
        /// <summary>
        /// Holds the boxed time the pending timer was armed for. A callback whose state differs
        /// belongs to a replaced timer and does nothing.
        /// </summary>
        private static object currentSchedule;

        #endregion

        #region Methods

        /// <summary>(Re)starts the schedule from the saved settings; without settings there is none.</summary>
        public void Start()
        {
            Schedule(DateTime.Now);
        }

        /// <summary>The first sending time of the schedule that comes after 'after'.</summary>
        public static DateTime GetNextSendingTime(GeneralSettingsSchedulingValue schedule, DateTime after)
        {
            DateTime next;
            // The comparisons are strict, so a sending time equal to 'after' moves to the next
            // day, week or month. OnSendingTime depends on this when it reschedules from the time
            // it has just sent.
            switch (schedule.SendingInterval)
            {
                case SendingInterval.WEEKLY:
                    // This gives the days until the saved weekday, from 0 to 6. After a Wednesday
                    // (3) with Day Monday (1), (1 - 3 + 7) % 7 = 5.
                    next = after.Date.AddDays(((int)schedule.Day - (int)after.DayOfWeek + 7) % 7).AddHours(schedule.Hour).AddMinutes(schedule.Minute);
                    return next > after ? next : next.AddDays(7);
                case SendingInterval.MONTHLY:
                    next = MonthlyTime(schedule, after.Year, after.Month);
                    if (next <= after)
                    {
                        DateTime nextMonth = new DateTime(after.Year, after.Month, 1).AddMonths(1);
                        next = MonthlyTime(schedule, nextMonth.Year, nextMonth.Month);
                    }
                    return next;
                default:
                    next = after.Date.AddHours(schedule.Hour).AddMinutes(schedule.Minute);
                    return next > after ? next : next.AddDays(1);
            }
        }

        private static DateTime MonthlyTime(GeneralSettingsSchedulingValue schedule, int year, int month)
        {
            // The saved date is clamped to the month: Date 31 gives the 30th in a 30-day month,
            // and a Date below 1 gives the 1st. Hour must be 0–23 and Minute 0–59, because the
            // DateTime constructor throws otherwise.
            int day = Math.Max(1, Math.Min(schedule.Date, DateTime.DaysInMonth(year, month)));
            return new DateTime(year, month, day, schedule.Hour, schedule.Minute, 0);
        }

        private static void Schedule(DateTime after)
        {
            lock (scheduleLock)
            {
                if (timer != null)
                {
                    timer.Dispose();
                    timer = null;
                }
                // Disposing the timer does not stop a callback that is already running. Clearing
                // currentSchedule makes such a callback return at its check if it has not passed
                // it yet.
                currentSchedule = null;

                CounterMonitorSettingsData settings = new CounterMonitorSettingsData();
                if (!DataController.LoadData(ref settings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                {
                    logger.Info("ScheduledSending: no settings, no schedule");
                    return;
                }

                DateTime next = GetNextSendingTime(settings.GeneralSettingsSchedulingValue, after);
                TimeSpan due = next - DateTime.Now;
                currentSchedule = next;
                // The due time comes from a fresh clock read and can be slightly negative, so it
                // is clamped to fire at once. The infinite period makes the timer fire only once.
                timer = new Timer(OnSendingTime, next, due < TimeSpan.Zero ? TimeSpan.Zero : due, Timeout.InfiniteTimeSpan);
                logger.Info("ScheduledSending: next sending at " + next.ToString("yyyy/MM/dd HH:mm"));
            }
        }

        private static void OnSendingTime(object state)
        {
            lock (scheduleLock)
            {
                if (!state.Equals(currentSchedule))
                {
                    return;
                }
            }

            // Sending runs outside the lock, so Start is not blocked while the device is read or
            // the file is copied.
            SendCounters();

            DateTime scheduled = (DateTime)state;
            // Rescheduling starts from the later of the scheduled time and now, so a timer that
            // fires a little early does not pick the same time again. The settings are reloaded
            // here, so changes saved since then take effect.
            Schedule(scheduled > DateTime.Now ? scheduled : DateTime.Now);
        }

        /// <summary>Reads the counters, exports them in the saved format, sends the file and records the event.</summary>
        private static void SendCounters()
        {
            // success stays false unless the counters were read, the settings loaded and the copy
            // succeeded, so an offline device still records a failed event. Exceptions are caught
            // so that OnSendingTime goes on to reschedule.
            bool success = false;
            try
            {
                List<string> counters = ReadCounters();
                CounterMonitorSettingsData settings = new CounterMonitorSettingsData();
                if (counters != null && DataController.LoadData(ref settings, FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME))
                {
                    string format = settings.GeneralSettingsSchedulingValue.CounterFileFormat == FileFormat.XML ? "XML" : "CSV";
                    string fileName = new ExportController(format).StartExport(counters, false);
                    success = new SendFileController().ManualSending(fileName);
                }
            }
            catch (Exception ex)
            {
                logger.Error("ScheduledSending: " + ex.Message);
            }

            logger.Info("ScheduledSending: sending " + (success ? "succeeded" : "failed"));
            // Keys are stored as StringController ids: event_log_scheduled_send is id 11, success
            // is 8 and error is 9.
            DataController.LogEventRecord(new LogEvent()
            {
                DateAndTime = DataController.GetDate(),
                Type = LogEvent.EventType.SCHEDULED_SEND,
                History = StringController.GetStringId("event_log_scheduled_send"),
                Result = StringController.GetStringId(success ? "event_log_success_result" : "event_log_error_result")
            });
        }

        /// <summary>Print count, and scan count for an MFP, as the main window lists them; null when the device does not answer.</summary>
        private static List<string> ReadCounters()
        {
            string offline = CommonStringResourceManager.StringResourceManager.GetString("status_offline");
            List<string> counters = new List<string>();
            string serial, scan;
            int print;

            ApplicationData.IsPrinterModel = ModelHandler.Instance.IsPrinterDevice(ApplicationData.DriverName);

            if (ApplicationData.ConnectionMode == ApplicationData.Connection.USB)
            {
                USBDeviceController usb = MailSlotControllerData.UsbDeviceController;
                if (usb == null || usb.GetDeviceStatus() == offline)
                {
                    return null;
                }
                serial = usb.GetSerialNumber();
                print = usb.GetPrintCount();
                scan = usb.GetScanCount();
            }
            else
            {
                NetworkDeviceController network = new NetworkDeviceController();
                if (network.GetDeviceStatus(ApplicationData.DeviceIP) == offline)
                {
                    return null;
                }
                // A new network controller is created for each read, and HandleNewDeviceEvent runs
                // before its counters are read.
                network.HandleNewDeviceEvent();
                serial = network.GetSerialNumber();
                print = network.GetPrintCount();
                scan = network.GetScanCount();
            }

            // A negative print count or a null scan count counts as a failed read. An empty scan
            // count adds no scan row: print 1234 with scan "567" gives ["1234", "567"], while an
            // empty scan gives ["1234"].
            if (print < 0 || scan == null)
            {
                return null;
            }
            if (serial != null)
            {
                // The serial number is stored here because the export names its file from
                // ApplicationData.SerialNumber.
                ApplicationData.SerialNumber = serial;
            }
            counters.Add(print.ToString());
            if (scan != string.Empty)
            {
                counters.Add(scan);
            }
            return counters;
        }

        #endregion
    }
}
