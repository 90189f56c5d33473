/*
 * Hosts the main window view model and opens the dialogs it asks for. A discovery dialog opens on
 * OpenWindowEvent, and a loading dialog is shown between OpenLoadingScreen and CloseLoadingScreen.
 * Closing the window is cancelled when the view model's CloseHandler returns false.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.ViewModels;

namespace WifiSetupTool
{
    public partial class MainWindow : Window
    {
        #region Class Members
        private WifiSetupToolMainWindowViewModel mainVM;
        /// <summary>
        /// Holds the open loading dialog so CloseLoadingWindow can reach it. It is null while none
        /// is shown.
        /// </summary>
        private LoadingWindow loadingWindow;
        #endregion

        #region Constructor
        public MainWindow(ApplicationData applicationData)
        {
            InitializeComponent();
            mainVM = new WifiSetupToolMainWindowViewModel(applicationData);
            DataContext = mainVM;
            // This handler is attached without the Dispatcher, so it runs on whichever thread
            // raises the event.
            mainVM.OpenWindowEvent += OnOpenWindow;
            // raised from worker threads too: run on this window's thread
            mainVM.OpenLoadingScreen += (s, e) => Dispatcher.BeginInvoke(new Action(ShowLoadingWindow));
            mainVM.CloseLoadingScreen += (s, e) => Dispatcher.BeginInvoke(new Action(CloseLoadingWindow));
        }
        #endregion

        #region Window Event Handlers
        private void OnClosing(object sender, CancelEventArgs e)
        {
            // True from CloseHandler lets the window close. False sets Cancel and keeps it open.
            e.Cancel = !mainVM.CloseHandler();
        }

        private void OnOpenWindow(object sender, EventArgs e)
        {
            MainDiscoveryWindowViewModel discoveryVM = new MainDiscoveryWindowViewModel(mainVM);
            DiscoveryWindow discoveryWindow = new DiscoveryWindow { Owner = this, DataContext = discoveryVM };
            // Lets the view model close its own dialog, and ShowDialog blocks until it does.
            discoveryVM.CloseAction = discoveryWindow.Close;
            discoveryWindow.ShowDialog();
        }

        private void ShowLoadingWindow()
        {
            loadingWindow = new LoadingWindow { Owner = this, DataContext = new LoadingScreenViewModel(mainVM) };
            // ShowDialog blocks here until the dialog closes. The queued CloseLoadingWindow still
            // runs because the modal loop keeps processing dispatcher work.
            loadingWindow.ShowDialog();
        }

        private void CloseLoadingWindow()
        {
            // With this guard, a close request when no loading dialog is open, or a second close,
            // does nothing.
            if (loadingWindow != null)
            {
                loadingWindow.Close();
                loadingWindow = null;
            }
        }
        #endregion
    }
}
