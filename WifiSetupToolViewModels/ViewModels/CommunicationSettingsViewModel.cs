/*
 * Binds the discovery window's SNMP and device login fields straight to the DiscoveryParameters
 * held by the main Wi-Fi window. Every edit lands in that shared object at once, so nothing needs
 * copying on Finish, and going back keeps whatever was typed. The same object already carries the
 * Mode chosen on the discovery mode page. Finish closes the discovery window and switches the main
 * window to the device list.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    /// <summary>
    /// The discovery window's last page: the SNMP and device login settings of the discovery parameters.
    /// Finish closes the discovery window and starts the device list in the main window.
    /// </summary>
    public class CommunicationSettingsViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// The discovery window's view model; its WifiWindow supplies the parameters and receives
        /// the device list page.
        /// </summary>
        private MainDiscoveryWindowViewModel mainVM { get; set; }

        public CommunicationSettingsViewModel(MainDiscoveryWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        public string Name
        {
            get { return "Communication Settings Dialog"; }
        }

        public void Reinitialize() { }

        /// <summary>
        /// Read again on each access, so the page always works on whatever parameters object the
        /// main window holds at that moment.
        /// </summary>
        private DiscoveryParameters Parameters
        {
            get { return mainVM.WifiWindow.Parameters; }
        }

        #region Commands
        private ICommand prevPageCommand;
        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => this.PrevPage()));
            }
        }

        private ICommand finishCommand;
        public ICommand FinishCommand
        {
            get
            {
                return finishCommand ?? (finishCommand = new RelayCommand(p => this.Finish()));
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

        #region SNMP settings
        public Array SnmpVersionOptions
        {
            // Offers every value of the enum; the same pattern gives the auth method, encryption
            // mode and device auth mode lists.
            get { return Enum.GetValues(typeof(SnmpProtocolVersion)); }
        }

        public SnmpProtocolVersion SnmpVersion
        {
            get
            {
                return Parameters.SnmpVersion;
            }
            set
            {
                Parameters.SnmpVersion = value;
                OnPropertyChanged("SnmpVersion");
                // IsSnmpV3 is derived from the version, so it is raised here so that fields bound
                // to it update.
                OnPropertyChanged("IsSnmpV3");
            }
        }

        public bool IsSnmpV3
        {
            get { return Parameters.SnmpVersion == SnmpProtocolVersion.V3; }
        }

        public string ReadCommunity
        {
            get
            {
                return Parameters.ReadCommunity;
            }
            set
            {
                Parameters.ReadCommunity = value;
                OnPropertyChanged("ReadCommunity");
            }
        }

        /// <summary>
        /// SNMP timeout in seconds (the parameters hold milliseconds).
        /// </summary>
        public int SnmpTimeout
        {
            get
            {
                // Integer division drops the fraction, so 2500 ms shows as 2 s; writing 2 back
                // stores 2000 ms, and 5 s becomes 5000 ms.
                return Parameters.SnmpTimeout / 1000;
            }
            set
            {
                Parameters.SnmpTimeout = value * 1000;
                OnPropertyChanged("SnmpTimeout");
            }
        }

        public int SnmpRetries
        {
            get
            {
                return Parameters.SnmpRetries;
            }
            set
            {
                Parameters.SnmpRetries = value;
                OnPropertyChanged("SnmpRetries");
            }
        }

        /// <summary>
        /// The SNMP user name and password map to Parameters.UserName and Parameters.Password,
        /// while the device login pair below maps to UserListLogin and UserListPassword.
        /// </summary>
        public string SnmpUserName
        {
            get
            {
                return Parameters.UserName;
            }
            set
            {
                Parameters.UserName = value;
                OnPropertyChanged("SnmpUserName");
            }
        }

        public string SnmpPassword
        {
            get
            {
                return Parameters.Password;
            }
            set
            {
                Parameters.Password = value;
                OnPropertyChanged("SnmpPassword");
            }
        }

        /// <summary>
        /// Only stored; this page ties neither this flag nor EncryptionEnabled to IsSnmpV3 or to
        /// the chosen method.
        /// </summary>
        public bool AuthenticationEnabled
        {
            get
            {
                return Parameters.AuthenticationEnabled;
            }
            set
            {
                Parameters.AuthenticationEnabled = value;
                OnPropertyChanged("AuthenticationEnabled");
            }
        }

        public Array AuthenticationMethodOptions
        {
            get { return Enum.GetValues(typeof(SnmpAuthMethod)); }
        }

        public SnmpAuthMethod AuthenticationMethod
        {
            get
            {
                return Parameters.AuthenticationMethod;
            }
            set
            {
                Parameters.AuthenticationMethod = value;
                OnPropertyChanged("AuthenticationMethod");
            }
        }

        public bool EncryptionEnabled
        {
            get
            {
                return Parameters.EncryptionEnabled;
            }
            set
            {
                Parameters.EncryptionEnabled = value;
                OnPropertyChanged("EncryptionEnabled");
            }
        }

        public Array EncryptionModeOptions
        {
            get { return Enum.GetValues(typeof(SnmpEncryptionMode)); }
        }

        public SnmpEncryptionMode EncryptionMode
        {
            get
            {
                return Parameters.EncryptionMode;
            }
            set
            {
                Parameters.EncryptionMode = value;
                OnPropertyChanged("EncryptionMode");
            }
        }
        #endregion

        #region Device login settings
        public string DomainName
        {
            get
            {
                return Parameters.DomainName;
            }
            set
            {
                Parameters.DomainName = value;
                OnPropertyChanged("DomainName");
            }
        }

        public Array DeviceAuthModeOptions
        {
            get { return Enum.GetValues(typeof(DeviceAuthMode)); }
        }

        /// <summary>
        /// The property has the same name as its enum type; the getter and setter touch only
        /// Parameters.AuthMode.
        /// </summary>
        public DeviceAuthMode DeviceAuthMode
        {
            get
            {
                return Parameters.AuthMode;
            }
            set
            {
                Parameters.AuthMode = value;
                OnPropertyChanged("DeviceAuthMode");
            }
        }

        public string LoginUserName
        {
            get
            {
                return Parameters.UserListLogin;
            }
            set
            {
                Parameters.UserListLogin = value;
                OnPropertyChanged("LoginUserName");
            }
        }

        public string LoginPassword
        {
            get
            {
                return Parameters.UserListPassword;
            }
            set
            {
                Parameters.UserListPassword = value;
                OnPropertyChanged("LoginPassword");
            }
        }

        public string CommandCenterPassword
        {
            get
            {
                return Parameters.CommandCenterPassword;
            }
            set
            {
                Parameters.CommandCenterPassword = value;
                OnPropertyChanged("CommandCenterPassword");
            }
        }

        /// <summary>
        /// Stored as given, with no range check on the port.
        /// </summary>
        public int TcpPort
        {
            get
            {
                return Parameters.TcpPort;
            }
            set
            {
                Parameters.TcpPort = value;
                OnPropertyChanged("TcpPort");
            }
        }

        public bool IsUseSSL
        {
            get
            {
                return Parameters.IsUseSSL;
            }
            set
            {
                Parameters.IsUseSSL = value;
                OnPropertyChanged("IsUseSSL");
            }
        }
        #endregion

        public void PrevPage()
        {
            mainVM.GoBack();
        }

        /// <summary>
        /// Closes the discovery window and shows the device list, which discovers with these parameters.
        /// </summary>
        public void Finish()
        {
            // CanClose is set before Close is called on the discovery window.
            mainVM.CanClose = true;
            mainVM.Close();
            // The new page goes to the main Wi-Fi window, not the closed discovery window, and is
            // given false as its second argument.
            mainVM.WifiWindow.ChangeViewModel(new DeviceSelectionViewModel(mainVM.WifiWindow, false));
        }
    }
}
