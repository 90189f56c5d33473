/*
 * Offers three discovery modes as separate flags, with local network checked by default. On Next,
 * it writes the choice into the main window's shared DiscoveryParameters and then moves to the
 * page that mode needs. Local network skips address entry and goes straight to communication
 * settings.
 */
using System.Windows;
using System.Windows.Input;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// The discovery window's first page: search the local network, specified addresses or an address range.
    /// </summary>
    public class DiscoveryModeSelectionViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// The discovery window's view model; its WifiWindow holds the parameters that the choice
        /// is written to.
        /// </summary>
        private MainDiscoveryWindowViewModel mainVM { get; set; }

        #region Fields
        /// <summary>
        /// Local network starts checked, so the page has a valid choice before the user clicks
        /// anything.
        /// </summary>
        private bool localNetworkIsChecked = true;
        private bool specifiedAddressIsChecked;
        private bool addressRangeIsChecked;
        #endregion

        public DiscoveryModeSelectionViewModel(MainDiscoveryWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        public string Name
        {
            get { return "Discovery Mode Dialog"; }
        }

        public void Reinitialize() { }

        #region Commands
        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => this.NextPage()));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(o => ((Window)o).Close(), o => true);
            }
        }
        #endregion

        #region Properties
        public bool LocalNetworkIsChecked
        {
            get
            {
                return localNetworkIsChecked;
            }
            set
            {
                localNetworkIsChecked = value;
                // Setting one flag does not change the others; NextPage settles any overlap by the
                // order of its checks.
                OnPropertyChanged("LocalNetworkIsChecked");
            }
        }

        public bool SpecifiedAddressIsChecked
        {
            get
            {
                return specifiedAddressIsChecked;
            }
            set
            {
                specifiedAddressIsChecked = value;
                OnPropertyChanged("SpecifiedAddressIsChecked");
            }
        }

        public bool AddressRangeIsChecked
        {
            get
            {
                return addressRangeIsChecked;
            }
            set
            {
                addressRangeIsChecked = value;
                OnPropertyChanged("AddressRangeIsChecked");
            }
        }
        #endregion

        /// <summary>
        /// Checks for a specified address first, then for a range, and otherwise uses local mode,
        /// so the mode is always set before the page changes.
        /// </summary>
        public void NextPage()
        {
            DiscoveryParameters parameters = mainVM.WifiWindow.Parameters;

            if (SpecifiedAddressIsChecked)
            {
                parameters.Mode = DiscoveryMode.DIMODE_BY_ADDRESS;
                mainVM.ChangeViewModel(new SpecifiedAddressViewModel(mainVM));
            }
            else if (AddressRangeIsChecked)
            {
                parameters.Mode = DiscoveryMode.DIMODE_BY_RANGE;
                mainVM.ChangeViewModel(new SpecifiedAddressRangeViewModel(mainVM));
            }
            else
            {
                // The fallback branch, reached when LocalNetworkIsChecked is true and also when
                // all three flags are false.
                parameters.Mode = DiscoveryMode.DIMODE_LOCAL;
                mainVM.ChangeViewModel(new CommunicationSettingsViewModel(mainVM));
            }
        }
    }
}
