using System.Windows;
using System.Windows.Input;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// Network mode: choose how the device is reached for the setup, Wi-Fi Direct or a LAN connection.
    /// </summary>
    public class WifiSetupTypeSelectionViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }

        #region Fields
        private bool wifiDirectIsChecked;
        /// <summary>
        /// LAN starts selected and Wi-Fi Direct does not, so a user who changes nothing goes on to
        /// the LAN page.
        /// </summary>
        private bool lanIsChecked = true;
        #endregion

        public WifiSetupTypeSelectionViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        public string Name
        {
            get { return "Wi-Fi Setup Type Dialog"; }
        }

        public void Reinitialize() { }

        #region Commands
        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                // The command is built on the first read and reused after that, so every binding
                // gets the same instance.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => this.NextPage()));
            }
        }

        private ICommand prevPageCommand;
        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => this.PrevPage()));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // The command parameter must be the Window to close, or the cast fails. Unlike the
                // two commands above, a new command is built on every read.
                return new RelayCommand(o => ((Window)o).Close(), o => true);
            }
        }
        #endregion

        #region Properties
        public bool WifiDirectIsChecked
        {
            get
            {
                return wifiDirectIsChecked;
            }
            set
            {
                wifiDirectIsChecked = value;
                OnPropertyChanged("WifiDirectIsChecked");
            }
        }

        public bool LANIsChecked
        {
            get
            {
                return lanIsChecked;
            }
            set
            {
                lanIsChecked = value;
                OnPropertyChanged("LANIsChecked");
            }
        }
        #endregion

        public void NextPage()
        {
            // Only WifiDirectIsChecked is read, and the two flags are set independently. With both
            // set, Wi-Fi Direct wins; with neither set, the LAN page follows.
            if (WifiDirectIsChecked)
            {
                mainVM.ChangeViewModel(new WifiDirectInformationViewModel(mainVM));
            }
            else
            {
                mainVM.ChangeViewModel(new ConnectToLANInformationViewModel(mainVM));
            }
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }
    }
}
