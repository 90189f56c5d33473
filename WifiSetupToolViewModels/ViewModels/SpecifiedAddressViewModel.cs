/*
 * One wizard page that collects discovery targets, each either an IP address or a host name. Two
 * radio buttons pick which text field Add reads, and the Add button is enabled from whether that
 * field has text. IP entries are parsed and stored in canonical form. Host names are stored as
 * typed once they validate. Duplicates are rejected by exact text match. NextPage copies the
 * target list into the shared wizard parameters and pushes the communication settings page, and
 * PrevPage goes back through the window's page stack.
 */
using System;
using System.Collections.ObjectModel;
using System.Net;
using System.Windows;
using HelperClasses.Properties;
using Fenvevo.Core.Common.Util;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class SpecifiedAddressViewModel : ObservableObject, IPageViewModel
    {
        private MainDiscoveryWindowViewModel mainVM { get; set; }

        /// <summary>
        /// IP mode is selected by default, and the hostname flag starts false.
        /// </summary>
        private bool ipIsChecked = true;

        /// <summary>
        /// set the checked IP Address radio button figure
        /// </summary>

        public bool IPIsChecked
        {
            get
            {
                return this.ipIsChecked;
            }
            set
            {
                this.ipIsChecked = value;
                OnPropertyChanged("IPIsChecked");

                // Only the radio button being switched on updates AddIsEnabled, from its own
                // field. Switching a button off leaves AddIsEnabled alone.
                if (this.ipIsChecked)
                {
                    if (!String.IsNullOrEmpty(this.ip))
                    {
                        this.AddIsEnabled = true;
                    }
                    else
                    {
                        this.AddIsEnabled = false;
                    }
                }
            }
        }

        private bool hostnameIsChecked;

        /// <summary>
        /// set enabling of hostname radio button figure
        /// </summary>

        public bool HostnameIsChecked
        {
            get
            {
                return hostnameIsChecked;
            }
            set
            {
                this.hostnameIsChecked = value;
                OnPropertyChanged("HostnameIsChecked");

                if (this.hostnameIsChecked)
                {
                    if (!String.IsNullOrEmpty(this.hostname))
                    {
                        this.AddIsEnabled = true;
                    }
                    else
                    {
                        this.AddIsEnabled = false;
                    }
                }
            }
        }

        private string ip;

        /// <summary>
        /// set and get IP address details from text field
        /// </summary>

        public string IP
        {
            get
            {
                return this.ip;
            }
            set
            {
                // Null becomes "" and surrounding spaces are removed. AddIsEnabled then follows
                // this field alone, whichever radio button is checked.
                ip = string.IsNullOrEmpty(value) ? "" : value.Trim();

                OnPropertyChanged("IP");

                if (!String.IsNullOrEmpty(this.ip))
                {
                    this.AddIsEnabled = true;
                }
                else
                {
                    this.AddIsEnabled = false;
                }
            }
        }

        private string hostname;

        /// <summary>
        /// set and get hostname details from text field
        /// </summary>

        public string Hostname
        {
            get
            {
                return hostname;
            }
            set
            {
                // Stored without trimming, unlike IP, so the duplicate check and validation see
                // the text as typed.
                hostname = value;
                OnPropertyChanged("Hostname");

                if (!String.IsNullOrEmpty(this.hostname))
                {
                    this.AddIsEnabled = true;
                }
                else
                {
                    this.AddIsEnabled = false;
                }
            }
        }

        /// <summary>
        /// Holds both kinds of entry as plain strings. Contains uses case-sensitive equality, so
        /// "Printer" and "printer" are both accepted.
        /// </summary>
        private ObservableCollection<string> targetList = new ObservableCollection<string>();

        /// <summary>
        /// set and get the collection of IP and Hostname details
        /// </summary>

        public ObservableCollection<string> TargetList
        {
            get
            {
                return targetList;
            }
            set
            {
                this.targetList = value;
                OnPropertyChanged("TargetList");
            }
        }

        private string selectedTarget;

        /// <summary>
        /// set and get selected target 
        /// </summary>

        public string SelectedTarget
        {
            get
            {
                return selectedTarget;
            }
            set
            {
                selectedTarget = value;
                OnPropertyChanged("SelectedTarget");
            }
        }

        private bool nextIsEnabled;

        /// <summary>
        /// set is Next button is enabled
        /// </summary>

        public bool NextIsEnabled
        {
            get
            {
                return nextIsEnabled;
            }
            set
            {
                this.nextIsEnabled = value;
                OnPropertyChanged("NextIsEnabled");
            }
        }

        private bool addIsEnabled;

        /// <summary>
        /// set is Add button is enabled
        /// </summary>

        public bool AddIsEnabled
        {
            get
            {
                return addIsEnabled;
            }
            set
            {
                this.addIsEnabled = value;
                OnPropertyChanged("AddIsEnabled");
            }
        }

        public SpecifiedAddressViewModel(MainDiscoveryWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        /// <summary>
        /// set name of this model
        /// </summary>

        public string Name
        {
            get
            {
                return "Specified Address Discovery Dialog";
            }
        }

        public void Reinitialize()
        {

        }

        /// <summary>
        /// func button to go to next page
        /// </summary>

        private System.Windows.Input.ICommand nextPageCommand;
        public System.Windows.Input.ICommand NextPageCommand
        {
            get
            {
                return nextPageCommand ??
                    (nextPageCommand = new RelayCommand(p => this.NextPage()));

            }
        }
        
        /// <summary>
        /// func button to return to previous page
        /// </summary>

        private System.Windows.Input.ICommand prevPageCommand;
        public System.Windows.Input.ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ??
                    (prevPageCommand = new RelayCommand(p => this.PrevPage()));
            }
        }
        
        /// <summary>
        /// func button to add
        /// </summary>

        private System.Windows.Input.ICommand addCommand;
        public System.Windows.Input.ICommand AddCommand
        {
            get
            {
                return addCommand ??
                    (addCommand = new RelayCommand(p => this.Add()));
            }
        }

        /// <summary>
        /// func button to remove
        /// </summary>
       
        private System.Windows.Input.ICommand removeCommand;
        public System.Windows.Input.ICommand RemoveCommand
        {
            get
            {
                return removeCommand ??
                    (removeCommand = new RelayCommand(p => this.Remove()));
            }
        }
        
        /// <summary>
        /// func button to cancel discovery
        /// </summary>

        public System.Windows.Input.ICommand CancelCommand
        {
            get
            {
                // A new command is built on every read. It must receive the owning Window as its
                // parameter, or the cast throws.
                return new RelayCommand(o => ((Window)o).Close(), o => true);
            }
        }

        public void NextPage()
        {
            if (mainVM.WifiWindow.Parameters != null)
            {
                // Clears the shared list first, so going back and pressing Next again replaces the
                // targets instead of appending them. When Parameters is null, the page advances
                // without copying.
                mainVM.WifiWindow.Parameters.Addresses.Clear();
                foreach (string target in targetList)
                {
                    mainVM.WifiWindow.Parameters.Addresses.Add(target);
                }
            }

            mainVM.ChangeViewModel(new CommunicationSettingsViewModel(mainVM));
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

        /// <summary>
        /// func to add targets (either IP addresses or hostname)
        /// </summary>

        public void Add()
        {
            if (ipIsChecked)
            {
                // Both checks must pass before anything is added. Each failure shows ERR_IPVALUE.
                if (IPAddressValidator.CheckIsIP(IP))
                {
                    IPAddress attempt;
                    if (IPAddress.TryParse(IP, out attempt))
                    {
                        // The duplicate check and the stored value both use the parsed address's
                        // text, so "FE80:0:0::1" is saved as "fe80::1" and matches an existing
                        // "fe80::1".
                        if (targetList.Contains(attempt.ToString()))
                        {
                            MessageDialog.ShowError(Resources.ERR_IPDUPLICATE);
                        }
                        else
                        {
                            targetList.Add(attempt.ToString());
                        }
                    }
                    else
                    {
                        MessageDialog.ShowError(Resources.ERR_IPVALUE);
                    }
                }
                else
                {
                    MessageDialog.ShowError(Resources.ERR_IPVALUE);
                }
            }
            else
            {
                // The duplicate check runs before host name validation, so a repeated name reports
                // a duplicate even if it would also fail validation.
                if (targetList.Contains(hostname))
                {
                    MessageDialog.ShowError(Resources.ERR_IPDUPLICATE);
                }
                else
                {
                    if (NetUtil.ValidateHostName(hostname))
                    {
                        targetList.Add(hostname);
                    }
                    else
                    {
                        MessageDialog.ShowError(Resources.ERR_HOSTNAMEVALUE);
                    }
                }
            }

            // Enables Next whenever the list has entries, even when this particular add was
            // rejected.
            if (targetList.Count != 0)
            {
                this.NextIsEnabled = true;
            }
        }

        /// <summary>
        /// func to remove target details
        /// </summary>

        public void Remove()
        {
            // With nothing selected, the list is unchanged, but Next is still turned off if the
            // list is empty.
            if (selectedTarget != null)
            {
                targetList.Remove(selectedTarget);
            }
            if (targetList.Count == 0)
            {
                NextIsEnabled = false;
            }
        }
    }
}
