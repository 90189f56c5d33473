/*
 * Collects a username, password and authentication choice for one target device, then logs in and
 * switches on Wi-Fi on a background thread before the shared main view model moves to the next
 * page. NextPage checks the username, shows the loading screen and starts an STA thread that runs
 * ProcessNextScreen. On success the credentials and auth mode are copied to the main view model,
 * and the next page depends on isEasy. On any failure the loading screen is hidden and an error
 * dialog is queued on the application dispatcher, because the worker thread is not the UI thread.
 */
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using Jalrovik.CSharp.Common.ViewModels;
using System;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class DeviceUserLoginViewModel : ObservableObject, IPageViewModel
    {
        private Device targetDevice;
        private DeviceController deviceController;
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }

        #region Fields
        private string username = string.Empty;
        private string password = string.Empty;

        /// <summary>
        /// Device settings start selected and local login starts cleared. Only useLocalIsChecked is
        /// read when the auth mode is picked, so login uses DEVICEADMIN until the local option is
        /// set.
        /// </summary>
        private bool useDeviceSettingsIsChecked = true;
        private bool useLocalIsChecked;
        /// <summary>
        /// Fixed at construction; decides which page follows a successful login and Wi-Fi
        /// switch-on.
        /// </summary>
        private bool isEasy;
        #endregion
        public DeviceUserLoginViewModel(WifiSetupToolMainWindowViewModel mainVM, Device targetDevice, bool isEasy)
        {
            this.mainVM = mainVM;
            this.targetDevice = targetDevice;
            this.isEasy = isEasy;
            this.deviceController = new DeviceController();
        }

        public string Name
        {
            get { return "User Login Dialog"; }
        }
        public void Reinitialize() { }

        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                // The command is created on the first get and then reused. Its can-execute returns
                // false while the main view model shows the loading screen, so the button is
                // disabled during a running login.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p =>
                {
                    this.NextPage();
                }
                , p => !this.mainVM.LoadingScreenShown));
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
                }
                , p => !this.mainVM.LoadingScreenShown));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // A new command is built on every get; the command parameter must be the Window to
                // close, since it is cast directly.
                return new RelayCommand(o => ((System.Windows.Window)o).Close(), o => true);
            }
        }

        /// <summary>
        /// Username text box property
        /// </summary>
        public string Username
        {
            get
            {
                return username;
            }

            set
            {
                username = value;
                OnPropertyChanged("Username");
            }
        }

        /// <summary>
        /// Password text box property
        /// </summary>
        public string Password
        {
            get
            {
                return password;
            }

            set
            {
                password = value;
                OnPropertyChanged("Password");
            }
        }

        /// <summary>
        /// Local Login radio button property
        /// </summary>
        public bool UseLocalIsChecked
        {
            get
            {
                return useLocalIsChecked;
            }

            set
            {
                useLocalIsChecked = value;
                OnPropertyChanged("UseLocalIsChecked");
            }
        }

        public bool UseDeviceSettingsIsChecked
        {
            get
            {
                return useDeviceSettingsIsChecked;
            }

            set
            {
                useDeviceSettingsIsChecked = value;
                OnPropertyChanged("UseDeviceSettingsIsChecked");
            }
        }

        public void NextPage()
        {
            // Only an exactly empty username is rejected here. A null username and an empty
            // password both go on to the login attempt.
            if (this.Username == string.Empty)
            {
                MessageDialog.ShowError(Resources.ERR_USRPWEMPTY);
            }
            else
            {

                mainVM.ShowLoadingScreen();
                // After ProcessNextScreen returns, the thread queues a Background-priority
                // shutdown on its own dispatcher and runs it. Run first processes any
                // higher-priority work queued to this thread, then the shutdown ends Run and the
                // thread exits.
                Thread newLoginThread = new Thread(() =>
                {
                    ProcessNextScreen();
                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    Dispatcher.Run();
                });
                // STA must be set before Start, because WPF needs an STA thread to create its
                // objects, and the next page's view model is constructed on this thread.
                newLoginThread.SetApartmentState(ApartmentState.STA);
                newLoginThread.Start();
            }
        }

        public void PrevPage()
        {
            this.mainVM.GoBack();
        }

        private void ProcessNextScreen()
        {
            // For example, UseLocalIsChecked true gives LOCALADMIN. Any other state gives
            // DEVICEADMIN, whatever UseDeviceSettingsIsChecked holds.
            DeviceController.AuthMode authMode = this.UseLocalIsChecked ? DeviceController.AuthMode.LOCALADMIN : DeviceController.AuthMode.DEVICEADMIN;
            DeviceController.LoginResult result = DeviceController.LoginResult.GENERIC_ERROR;
            var user = deviceController.LoginViaUserInput(targetDevice.IP, Username, Password, authMode, out result);
            // The token is stored even when it is null, so a failed attempt replaces any token
            // from an earlier login.
            mainVM.UserToken = user;

            if (user != null)
            {
                // Wi-Fi is switched on with the new token and the main view model's Parameters.
                // Credentials and auth mode are saved for later pages only if this returns true.
                if (deviceController.TurnOnWiFi(user, targetDevice.IP, mainVM.Parameters))
                {
                    mainVM.Username = Username;
                    mainVM.Password = Password;
                    mainVM.AuthMode = authMode;

                    if (isEasy)
                    {
                        mainVM.ChangeViewModel(new AccessPointSettingsViewModel(mainVM, targetDevice, null, isEasy));
                    }
                    else
                    {
                        mainVM.ChangeViewModel(new AccessPointsViewModel(mainVM, targetDevice));                        
                    }
                }
                else
                {
                    // In both failure branches the loading screen is hidden before the error is
                    // shown. The success branch does not hide it here.
                    mainVM.HideLoadingScreen();
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        MessageDialog.ShowError(Resources.ERR_TURNONWIFI);
                    }));
                }
            }
            else
            {
                mainVM.HideLoadingScreen();
                ShowLoginError(result);
            }
        }

        /// <summary>
        /// Queues the dialog on the application dispatcher so it runs on the UI thread. SUCCESS
        /// maps to an empty message and shows nothing, INSUFFICIENT_PRIVILEGES maps to the
        /// not-admin text, and every other value maps to the generic login error.
        /// </summary>
        private void ShowLoginError(DeviceController.LoginResult loginResult)
        {
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                string errMsg = Resources.ERR_LOGIN;
                switch (loginResult)
                {
                    case DeviceController.LoginResult.SUCCESS:
                        errMsg = string.Empty;
                        break;
                    case DeviceController.LoginResult.INSUFFICIENT_PRIVILEGES:
                        errMsg = Resources.ERR_USER_NOT_ADMIN;
                        break;
                    case DeviceController.LoginResult.GENERIC_ERROR:
                    default:
                        errMsg = Resources.ERR_LOGIN;
                        break;
                }
                    
                // The message is empty only in the SUCCESS case.
                if (errMsg != string.Empty)
                {
                    MessageDialog.ShowError(errMsg);
                }
            }));
        }
    }
}
