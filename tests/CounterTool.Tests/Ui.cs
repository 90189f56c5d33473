/*
 * Test helpers for the counter tool's window flows and its data folder. Ui queues each test body
 * onto one long-lived STA background thread and waits for it, while a timer on that thread closes
 * modal windows so a flow can finish, collecting the text of each message box it closes. Any
 * exception from the body is carried back and rethrown on the test thread with its original stack
 * trace. AppDataTest removes the settings and event log files around every test, and it helps
 * build and save settings and check the latest logged event. Parallel runs are off for the
 * assembly, so tests here run one after another.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Jalrovik.CoreServices.Services.Configuration;
using Jalrovik.CounterFileSending.Controller;
using Jalrovik.CounterFileSending.ValueObjects;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CounterTool.Tests
{
    /// <summary>
    /// Runs test bodies on one UI thread that lives as long as the tests (Mono's WinForms synchronization context
    /// stays bound to the first thread that uses it). A WinForms timer on that thread closes each message box
    /// (recording its text) and each other dialog that closeDialog accepts, so that modal flows run to their end.
    /// </summary>
    internal static class Ui
    {
        private static readonly FieldInfo messageText = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic)
            .GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
        /// <summary>
        /// Work queue for the UI thread. Any thread may add an action, and the UI thread runs them
        /// one at a time, in the order they were added.
        /// </summary>
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Ui()
        {
            // GetConsumingEnumerable blocks while the queue is empty. CompleteAdding is not called
            // here, so the loop waits for more work for the rest of the process.
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            });
            // A background thread does not keep the test process alive once the tests end.
            thread.IsBackground = true;
            // WinForms dialogs and clipboard calls need a single-threaded apartment, and this must
            // be set before Start.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// Blocks until the body has run on the UI thread, then returns the message box texts in
        /// the order they were closed. The closeDialog predicate decides which other visible modal
        /// forms get closed; with null, only message boxes are closed.
        /// </summary>
        public static List<string> Run(Action body, Func<Form, bool> closeDialog = null)
        {
            List<string> messages = new List<string>();
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // This WinForms timer ticks only while the UI thread pumps messages, for
                    // example inside a modal dialog's loop that the body opened. Every 200 ms it
                    // sweeps the open modal forms.
                    using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 200 })
                    {
                        timer.Tick += (s, e) =>
                        {
                            // ToList takes a snapshot, because Close changes Application.OpenForms
                            // while it is being enumerated.
                            foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal).ToList())
                            {
                                if (form.GetType() == messageText.DeclaringType)
                                {
                                    messages.Add((string)messageText.GetValue(form));
                                    form.Close();
                                }
                                else if (closeDialog != null && closeDialog(form))
                                {
                                    form.Close();
                                }
                            }
                        };
                        timer.Start();
                        // Catching here keeps an exception from leaving the action. Otherwise the
                        // thread's loop would end, and every later Run would hang until its
                        // timeout.
                        try
                        {
                            body();
                        }
                        catch (Exception ex)
                        {
                            error = ex;
                        }
                    }
                    // Set only after the timer is disposed, so no tick can add to messages after
                    // Run has returned them.
                    done.Set();
                });
                // If the flow is still running after three minutes, the assertion fails and any
                // stored error is not rethrown.
                Assert.True(done.Wait(TimeSpan.FromMinutes(3)), "UI flow did not end");
            }
            if (error != null)
            {
                // Rethrowing through ExceptionDispatchInfo keeps the body's original stack trace
                // in the test report.
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return messages;
        }

        public static T Get<T>(object owner, string field)
        {
            // Looks up an instance field by name on the object's runtime type, whether public or
            // not. A wrong name gives null from GetField, so the call fails before the cast.
            return (T)owner.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(owner);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            // Searches all nested controls. Single throws when no control, or more than one
            // control, has that name.
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static void Click(Control parent, string button)
        {
            // PerformClick raises the button's Click as if the user had clicked it.
            Find<Button>(parent, button).PerformClick();
        }
    }

    /// <summary>
    /// Tests that use the program's data folder: no settings and no event log before and after each test.
    /// </summary>
    public abstract class AppDataTest : IDisposable
    {
        protected static readonly string SettingsPath = FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_SETTINGSDATA_FILENAME;
        protected static readonly string EventLogPath = FinalDefinition.APP_DATA + FinalDefinition.COUNTERMONITOR_EVENTLOG_FILENAME;
        /// <summary>The share folder "counters" of the share stand-in's server (stubs/share/share.sh).</summary>
        protected static readonly string ShareFolder = Path.Combine(Environment.GetEnvironmentVariable("JALROVIK_SHARE_ROOT") ?? "/tmp/jalrovik-share", "counters");
        protected static readonly string[] NetworkArgs = { "en", "Jalrovik MA2000 GX", "127.0.0.2", "Jalrovik MA2000 GX" };

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards. So each test
        /// starts and ends with neither file present.
        /// </summary>
        protected AppDataTest()
        {
            Clean();
        }

        public void Dispose()
        {
            Clean();
        }

        private static void Clean()
        {
            // File.Delete does nothing when the file is already missing.
            File.Delete(SettingsPath);
            File.Delete(EventLogPath);
        }

        /// <summary>Settings whose sending time is 12 hours away, so that no scheduled sending runs during the tests; the server is the share stand-in.</summary>
        protected static CounterMonitorSettingsData NewSettings(FileFormat format, SendingInterval interval = SendingInterval.DAILY)
        {
            CounterMonitorSettingsData settings = new CounterMonitorSettingsData();
            settings.GeneralSettingsSchedulingValue.CounterFileFormat = format;
            settings.GeneralSettingsSchedulingValue.SendingInterval = interval;
            // At 15:30, for example, Hour becomes (15 + 12) % 24 = 3.
            settings.GeneralSettingsSchedulingValue.Hour = (DateTime.Now.Hour + 12) % 24;
            settings.ServerSettings = new ServerSettingsData { IPaddress = "127.0.0.1", FolderPath = "counters", Username = "scanuser", Password = "scan-secret" };
            return settings;
        }

        protected static void SaveSettings(CounterMonitorSettingsData settings)
        {
            DataController.SaveData(settings, SettingsPath);
        }

        protected static LogEvent LastEvent()
        {
            // Last throws when the history has no entries, so call this only after something has
            // been logged.
            return DataController.GetEntries().LogEventHistory.Last();
        }

        protected static void AssertEvent(LogEvent logEvent, LogEvent.EventType type, string history, string result)
        {
            Assert.Equal(type, logEvent.Type);
            // The expected texts are turned into string IDs first, because the log entry stores
            // IDs rather than texts.
            Assert.Equal(Jalrovik.CounterTool.Controller.StringController.GetStringId(history), logEvent.History);
            Assert.Equal(Jalrovik.CounterTool.Controller.StringController.GetStringId(result), logEvent.Result);
        }
    }
}
