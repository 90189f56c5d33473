/*
 * Lets the user choose easy or advanced setup and routes to the matching step. Easy setup starts
 * selected, but when the constructor is told easy setup is unavailable it switches the selection
 * to advanced. NextPage in easy mode sets local IPv4 discovery on the main view model's shared
 * Parameters and moves to DeviceSelectionViewModel. In advanced mode it asks the main view model
 * to open a window instead. Reinitialize resets the shared Parameters to
 * DiscoveryParameters.Default.
 */
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;
using System.Windows;
using System.Windows.Input;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class ManualConfigSelectionViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }

        #region Fields
        /// <summary>
        /// The two flags are separate fields and nothing here keeps them exclusive. NextPage tests
        /// easy setup first, so if both are true, easy setup wins.
        /// </summary>
        private bool easySetupIsChecked = true;
        private bool advancedSetupIsChecked;
        private bool enableEasySetup;
        #endregion
        public ManualConfigSelectionViewModel(WifiSetupToolMainWindowViewModel mainVM, bool enableEasySetup)
        {
            this.mainVM = mainVM;
            // The value is set through the property rather than the field, so the view gets a
            // change notification.
            this.EnableEasySetup = enableEasySetup;
            if (!this.EnableEasySetup)
            {
                // Example: enableEasySetup false gives advanced true and easy false, so NextPage
                // goes to ShowDiscovery.
                this.AdvancedSetupIsChecked = true;
                this.EasySetupIsChecked = false;
            }
        }

        public string Name
        {
            get { return "Easy or Enhanced Setup Dialog"; }
        }
        public void Reinitialize()
        {
            mainVM.Parameters = DiscoveryParameters.Default;
        }

        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p =>
                {
                    this.NextPage();
                }));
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
        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(o => ((System.Windows.Window)o).Close(), o => true);
            }
        }

        public bool EasySetupIsChecked
        {
            get
            {
                return this.easySetupIsChecked;
            }
            set
            {
                this.easySetupIsChecked = value;
                OnPropertyChanged("EasySetupIsChecked");
            }
        }

        public bool AdvancedSetupIsChecked
        {
            get
            {
                return this.advancedSetupIsChecked;
            }
            set
            {
                this.advancedSetupIsChecked = value;
                OnPropertyChanged("AdvancedSetupIsChecked");
            }
        }

        public bool EnableEasySetup
        {
            get
            {
                return this.enableEasySetup;
            }
            set
            {
                this.enableEasySetup = value;
                OnPropertyChanged("EnableEasySetup");
            }
        }

        public void NextPage()
        {
            // If neither flag is true, NextPage does nothing and the page stays shown.
            if (this.easySetupIsChecked == true)
            {
                // These lines change the shared Parameters object in place, before the next page
                // is created, so DeviceSelectionViewModel works with local IPv4 discovery
                // settings.
                mainVM.Parameters.Mode = Fenvevo.Device.Applications.AddDeviceWizard.DiscoveryMode.DIMODE_LOCAL;
                mainVM.Parameters.LocalMode = Fenvevo.Device.Applications.AddDeviceWizard.LocalNetworkMode.LNM_IPV4;
                mainVM.ChangeViewModel(new DeviceSelectionViewModel(mainVM, true));
            }
            else if (this.advancedSetupIsChecked == true)
            {
                this.ShowDiscovery();
            }
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

        /// <summary>
        /// Advanced setup does not push a page here; it only calls mainVM.OpenWindow.
        /// </summary>
        public void ShowDiscovery()
        {
            mainVM.OpenWindow();
        }
        
    }
}
