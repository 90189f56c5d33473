/*
 * Backs the page where the user picks one of three setup routes and moves on to the matching page.
 * ToolOption holds the chosen route as a resource string and is set through SetToolOptionCommand
 * from the command parameter. NextPage compares it against the resource strings: option 3 asks for
 * confirmation, makes sure Wi-Fi is on, then generates a PIN and opens the PIN page; option 2
 * opens the manual setup page; anything else opens the auto-config page. Reinitialize restores the
 * defaults when the page is shown again.
 */
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Services;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Models;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class WifiConfigSelectionViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }
        private LoggerService Log;

        private string _toolOption;
        private bool autoIsChecked = true;

        public WifiConfigSelectionViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            Log = new LoggerService(typeof(WifiConfigSelectionViewModel));
            this.mainVM = mainVM;
            // The can-execute check keeps a null parameter from reaching SetToolOption, so the
            // command never sets ToolOption to null, which matters because NextPage calls Equals
            // on it.
            this.SetToolOptionCommand = new RelayCommand(this.SetToolOption, this.CanSetToolOption);
            ToolOption = Resources.WelcomeScreen_Option1;
        }

        private bool CanSetToolOption(object parameter) => parameter != null;

        /// <summary>
        /// A non-string parameter makes this cast throw InvalidCastException.
        /// </summary>
        private void SetToolOption(object parameter) => this.ToolOption = (string)parameter;

        public WifiSetupToolMainWindowViewModel MainVM => this.mainVM;

        public string Name
        {
            get
            {
                return "Select Configuration Dialog";
            }
        }

        public string ToolOption
        {
            get
            {
                return this._toolOption;
            }
            set
            {
                this._toolOption = value;
                this.OnPropertyChanged("ToolOption");
            }
        }

        /// <summary>
        /// SetupFinished is cleared and the selection goes back to the first option with Auto
        /// checked; ToolOption and the two radio flags are set separately, and nothing here keeps
        /// them in step.
        /// </summary>
        public void Reinitialize()
        {
            mainVM.SetupFinished = false;
            ToolOption = Resources.WelcomeScreen_Option1;
            AutoIsChecked = true;
            ManualIsChecked = false;
        }

        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                // Built once and cached, unlike CancelCommand, which returns a new command on each
                // read.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand((p) =>
                {
                    NextPage();
                }));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Expects the hosting Window as the command parameter.
                return new RelayCommand((o) =>
                {
                    ((Window)o).Close();
                },
                    (o) => { return true; });
            }
        }

        public ICommand SetToolOptionCommand { get; set; }

        public bool AutoIsChecked
        {
            get
            {
                return this.autoIsChecked;
            }
            set
            {
                this.autoIsChecked = value;
                this.OnPropertyChanged(nameof(AutoIsChecked));
            }
        }

        private bool manualIsChecked;
        public bool ManualIsChecked
        {
            get
            {
                return this.manualIsChecked;
            }
            set
            {
                this.manualIsChecked = value;
                this.OnPropertyChanged(nameof(ManualIsChecked));
            }
        }

        public Visibility IsUSBMode
        {
            get
            {
                if (mainVM.ApplicationData.ApplicationMode == ApplicationData.Connection.USB)
                {
                    return Visibility.Visible;
                }
                return Visibility.Hidden;
            }
        }
        public void NextPage()
        {
            // Any value other than options 3 and 2, including option 1, falls through to the
            // auto-config page.
            if (ToolOption.Equals(Resources.WelcomeScreen_Option3))
            {
                var result = MessageBox.Show(Application.Current.MainWindow, Resources.GeneratePIN_ConfirmationMsg, Resources.GeneratePIN_ConfirmationTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if(result == MessageBoxResult.Yes)
                {
                    // Captured by the worker lambda and written only on that thread.
                    Boolean canProceedToNextPage = false;
                    mainVM.SetLoadingMessage(OID.PLEASE_WAIT);
                    mainVM.ShowLoadingScreen();
                    Thread thread = new Thread(() =>
                    {
                        // If Wi-Fi is off and the client mail slot is unavailable,
                        // canProceedToNextPage stays false and no PIN is generated.
                        if (!mainVM.IsWifiON())
                        {
                            if (mainVM.ClientMailSlotIsAvailable)
                            {
                                canProceedToNextPage = mainVM.TurnONWifi();
                               
                            }
                        }
                        else
                        {
                            canProceedToNextPage = true;
                           
                        }
                        if(canProceedToNextPage)
                        {
                            // When PIN generation fails the view stays on this page; the loading
                            // screen is still hidden below.
                            if (mainVM.GeneratePINSuccessful())
                            {
                                mainVM.ChangeViewModel(new GeneratePINViewModel(mainVM));     
                            }
                        }
                        else
                        {
                            mainVM.HideLoadingScreen();
                        }
                        mainVM.HideLoadingScreen();
                        // Queues a shutdown of this thread's own dispatcher at Background priority
                        // and then runs it, so work already queued on the thread is processed
                        // before the loop stops and the thread can end.
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvokeShutdown(System.Windows.Threading.DispatcherPriority.Background);
                        System.Windows.Threading.Dispatcher.Run();
                    });
                    // WPF dispatchers and UI objects need a single-threaded apartment, so the
                    // worker is set to STA before it starts.
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();

                }
            }
            else if (ToolOption.Equals(Resources.WelcomeScreen_Option2))
            {
                mainVM.ChangeViewModel(new ManualSetupInformationViewModel(mainVM));
            }
            else{
                mainVM.ChangeViewModel(new AutoConfigInformationViewModel(mainVM));
            }
        }
    }
}
