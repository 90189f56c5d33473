/*
 * Shows the PIN taken from the main view model. When the user finishes, it checks on a background
 * STA thread whether the connection came up. If CheckConnectionStatus returns true, the main
 * window moves to SetupCompleteInformationViewModel; otherwise the Window passed as the command
 * parameter is closed through the UI dispatcher.
 */
using Jalrovik.CSharp.Common.Helpers;
using System;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class GeneratePINViewModel : ObservableObject, IPageViewModel
    {
        private string generatedPIN;
        /// <summary>
        /// Read and written only through WPSCancelSteps; nothing in this class assigns it.
        /// </summary>
        private string cancelWPSSteps;
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }

        public GeneratePINViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
            // The PIN is copied once at construction, so later changes to mainVM.GeneratedPIN show
            // only if PIN is set.
            generatedPIN = mainVM.GeneratedPIN;
            mainVM.HideLoadingScreen();
        }

        public string Name
        {
            get { return "Automatic Configuration Dialog"; }
        }
        public void Reinitialize() { }

        public ICommand FinishCommand
        {
            get
            {
                // A new command is built on every get. Its parameter must be the Window, which is
                // closed when the connection check fails.
                return new RelayCommand(o => CheckWPSStatus(o));
            }
        }

        private ICommand prevPageCommand;
        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p =>
                    {
                        this.PrevPage();
                    }));
            }
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

        private void CheckWPSStatus(object o)
        {
            mainVM.SetLoadingMessage(OID.PLEASE_WAIT);
            mainVM.ShowLoadingScreen();
            // The loading screen is hidden in both branches before navigating or closing, so it
            // never stays up after the check.
            Thread checkStatusThread = new Thread(() =>
            {
                if (mainVM.CheckConnectionStatus())
                {
                    mainVM.HideLoadingScreen();
                    mainVM.ChangeViewModel(new SetupCompleteInformationViewModel(mainVM));
                }
                else
                {
                    mainVM.HideLoadingScreen();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ((System.Windows.Window)o).Close();
                }));
                }

                // These lines process this thread's queued dispatcher work and then let the thread
                // exit, as on the login page.
                Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                Dispatcher.Run();
            });

            checkStatusThread.SetApartmentState(ApartmentState.STA);
            checkStatusThread.Start();
        }


        public string PIN
        {
            get
            {
                return this.generatedPIN;
            }
            set
            {
                this.generatedPIN = value;
                OnPropertyChanged("PIN");
            }
        }

        public string WPSCancelSteps
        {
            get
            {
                return this.cancelWPSSteps;
            }
            set
            {
                this.cancelWPSSteps = value;
                OnPropertyChanged("WPSCancelSteps");
            }
        }

    }
}
