/*
 * Builds an ApplicationData from the command-line arguments at startup, shows the main window with
 * it, and ends the whole process on exit. Arguments are read by position (mode, device name, model
 * name, device IP), and a missing one leaves its field as it was.
 */
using System;
using System.IO;
using System.Windows;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;

namespace WifiSetupTool
{
    /// <summary>
    /// Start: WifiSetupTool.exe &lt;NETWORK|USB&gt; "&lt;printer name&gt;" [&lt;model name&gt;] [&lt;device IP&gt;]
    /// </summary>
    public partial class App : Application
    {
        #region Start and Exit
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            // Logging is configured from log4net.config in the program folder before the logger is
            // created, so the start message below already uses that configuration.
            log4net.Config.XmlConfigurator.Configure(new FileInfo(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log4net.config")));
            LoggerService Log = new LoggerService(typeof(App));

            ApplicationData applicationData = new ApplicationData();
            ApplicationData.Connection mode;
            // The parse ignores case, so "usb" or "Network" both match. An unknown mode leaves
            // ApplicationMode as it was, but the later arguments are still read by position.
            if (e.Args.Length > 0 && Enum.TryParse(e.Args[0], true, out mode))
            {
                applicationData.ApplicationMode = mode;
            }
            if (e.Args.Length > 1)
            {
                applicationData.DeviceName = e.Args[1];
            }
            if (e.Args.Length > 2)
            {
                applicationData.ModelName = e.Args[2];
            }
            if (e.Args.Length > 3)
            {
                applicationData.DeviceIP = e.Args[3];
            }
            // The arguments are joined with " | ". For example, NETWORK "Office printer" logs as
            // "NETWORK | Office printer".
            Log.Info("############# Starting Wi-Fi Setup Tool: " + string.Join(" | ", e.Args) + " #############");

            new MainWindow(applicationData).Show();
        }

        protected override void OnExit(ExitEventArgs e)
        {
            // The base handler runs first, then the process is ended with the same exit code.
            base.OnExit(e);
            // the view models' worker threads end in Dispatcher.Run(): they end with the process
            Environment.Exit(e.ApplicationExitCode);
        }
        #endregion
    }
}
