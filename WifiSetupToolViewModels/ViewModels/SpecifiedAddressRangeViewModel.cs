/*
 * One wizard page that collects up to ten IP address ranges for discovery. Add checks the two text
 * fields in a fixed order: IP syntax, same address family, start before end, not a duplicate. A
 * large range only triggers an informational warning. Valid ranges go into an observable
 * collection shown through a sortable collection view, which the column headers sort with the Sort
 * comparer. NextPage copies the ranges into the shared wizard parameters and pushes the
 * communication settings page. PrevPage returns through the window's page stack.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using HelperClasses.Properties;
using Fenvevo.Device.Applications.AddDeviceWizard;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{

    public class SpecifiedAddressRangeViewModel : ObservableObject, IPageViewModel
    {
        /// <summary>
        /// Add refuses an eleventh range and shows an error instead.
        /// </summary>
        private const int MAX_NETWORKS_COUNT = 10;
        /// <summary>
        /// Starts at the enum default, Ascending, and flips after each sort command. The first
        /// header click sorts ascending and the next descending, even when the column changes.
        /// </summary>
        private ListSortDirection sortDirection;
        private ObservableCollection<IPRange> ipRanges;
        private MainDiscoveryWindowViewModel mainVM { get; set; }

        public SpecifiedAddressRangeViewModel(MainDiscoveryWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
            this.IPRanges = new ObservableCollection<IPRange>();
        }

        /// <summary>
        /// set name of this model
        /// </summary>

        public string Name
        {
            get
            {
                return "Specified Address Range Discovery Dialog";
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
        /// func button to sort how addresses appear
        /// </summary>

        private System.Windows.Input.ICommand sortList;
        public System.Windows.Input.ICommand SortList
        {
            get
            {
                // Created once, with the handler attached a single time, so repeated reads do not
                // subscribe it again.
                if (this.sortList == null)
                {
                    this.sortList = new CommandStub();
                    ((CommandStub)this.sortList).OnExecuting += sortList_OnExecuting;
                }

                return sortList;
            }
        }
  
        private CollectionViewSource ipRangesSource;

        /// <summary>
        /// set and get the IPRanges Collection
        /// </summary>

        public ObservableCollection<IPRange> IPRanges
        {
            get
            {
                return this.ipRanges;
            }

            set
            {
                this.ipRanges = value;
                // Each new collection gets a new view source, so IPRangesSource returns a view
                // over the current collection. No change notification is raised for
                // IPRangesSource.
                ipRangesSource = new CollectionViewSource();
                ipRangesSource.Source = this.ipRanges;
            }
        }

        /// <summary>
        /// get the IPRanges list collection view
        /// </summary>

        public ListCollectionView IPRangesSource
        {
            get
            {
                return (ListCollectionView)this.ipRangesSource.View;
            }
        }

        /// <summary>
        /// set and get the Starting IP address input from text field
        /// </summary>

        private string startIPInput;
        public string StartIPInput
        {
            get
            {
                return startIPInput;
            }
            set
            {
                // Null becomes "" and surrounding spaces are removed, so validation and the
                // duplicate check see trimmed text.
                this.startIPInput = string.IsNullOrEmpty(value) ? "" : value.Trim();
                OnPropertyChanged("StartIPInput");
            }
        }

        /// <summary>
        /// set and get the End IP address input from text field
        /// </summary>

        private string endIPInput;
        public string EndIPInput
        {
            get
            {
                return endIPInput;
            }
            set
            {
                this.endIPInput = string.IsNullOrEmpty(value) ? "" : value.Trim();
                OnPropertyChanged("EndIPInput");
            }
        }

        /// <summary>
        /// set and get selected range 
        /// </summary>

        public IPRange SelectedRange
        {
            get
            {
                return selectedRange;
            }
            set
            {
                this.selectedRange = value;
                OnPropertyChanged("SelectedRange");
            }
        }

        private IPRange selectedRange;
        private bool nextIsEnabled = false;

        /// <summary>
        /// set is next button is enabled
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

        public void NextPage()
        {
            if (mainVM.WifiWindow.Parameters != null)
            {
                // Clears the shared list first, so going back and pressing Next again replaces the
                // ranges instead of appending them. When Parameters is null, nothing is copied,
                // but the page still advances.
                mainVM.WifiWindow.Parameters.Ranges.Clear();
                foreach (IPRange ipRange in ipRanges)
                {
                    mainVM.WifiWindow.Parameters.Ranges.Add(ipRange);
                }
            }

            mainVM.ChangeViewModel(new CommunicationSettingsViewModel(mainVM));
        }


        public void PrevPage()
        {
            // Pops this page off the window's stack and shows the one before it.
            mainVM.GoBack();
        }

        /// <summary>
        /// func to add targets
        /// </summary>

        public void Add()
        {

            if (ipRanges.Count < MAX_NETWORKS_COUNT)
            { //check if exceeds max no of range
                if (IsValid())
                {
                    ipRanges.Add(new IPRange(this.StartIPInput, this.EndIPInput));
                    // Next becomes available after the first successful add. It is only turned off
                    // again when Remove empties the list.
                    this.NextIsEnabled = true;
                }
            }
            else
            {
                MessageDialog.ShowError(Resources.ERR_MAX_NETWORKS_REACHED);
            }
        }
        /// <summary>
        /// func to remove target details
        /// </summary>

        public void Remove()
        {
            // With nothing selected, the list is unchanged, but the empty check below still runs.
            if (selectedRange != null)
            {
                ipRanges.Remove(selectedRange);
            }
            if (ipRanges.Count == 0)
            {
                NextIsEnabled = false;
            }
        }

        void sortList_OnExecuting(object parameter)
        {
            string column = (string)parameter;
            Sort sorter = null;
            // The comparer, not sort descriptions, decides the order. Any column name other than
            // "StartingIP" sorts on the last address.
            ipRangesSource.SortDescriptions.Clear();

            sorter = new Sort(sortDirection);

            if (column == "StartingIP")
            {
                sorter.SetIsNetworkSegment(true);
            }
            else
            {
                sorter.SetIsNetworkSegment(false);
            }

            // Builds the comparer with the current direction before that direction is flipped for
            // the next click.
            this.IPRangesSource.CustomSort = sorter;
            this.sortDirection = sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }

        private bool IsValid()
        {
            bool blnResult = false;

            // Each failing step shows exactly one dialog and returns false. The big-range notice
            // is informational only and does not block the add.
            if (IPAddressValidator.CheckIsIP(StartIPInput) && IPAddressValidator.CheckIsIP(EndIPInput))
            {
                System.Net.IPAddress startIP, endIP;
                System.Net.IPAddress.TryParse(StartIPInput, out startIP);
                System.Net.IPAddress.TryParse(EndIPInput, out endIP);

                if (startIP != null && endIP != null)
                {
                    // Writes the parsed address back in canonical form, so "FE80:0:0::1" becomes
                    // "fe80::1". This is needed so that the duplicate check below compares
                    // consistent text.
                    StartIPInput = startIP.ToString();
                    EndIPInput = endIP.ToString();
                    // The family check must come before IsValidRange, which indexes both byte
                    // arrays by the start array's length.
                    blnResult = IsSameVersion(startIP, endIP);
                }
                else
                {
                    blnResult = false;
                    MessageDialog.ShowError(Resources.ERR_IPVALUE);
                }

                if (blnResult)
                {
                    blnResult = IsValidRange(startIP, endIP);
                    if (blnResult)
                    {
                        // Exact match on both ends only. Overlapping ranges with different end
                        // points are accepted.
                        if (ipRanges.Any(x => x.FirstIP == StartIPInput && x.LastIP == EndIPInput))
                        {
                            // Duplicate range.
                            blnResult = false;
                            MessageDialog.ShowError(Resources.ERR_IPRANGEDUPLICATE);
                        }
                        else
                        {
                            blnResult = true;
                            if (WarnBigrange(startIP, endIP))
                            {
                                MessageDialog.ShowInfo(HelperClasses.Properties.Resources.INFO_BIG_RANGE_WARNING);
                            }
                        }
                    }
                }
            }
            else
            {
                MessageDialog.ShowError(Resources.ERR_IPVALUE);
            }

            return blnResult;
        }

        private bool IsSameVersion(System.Net.IPAddress start, System.Net.IPAddress end)
        {
            // We know both start and end are valid.
            byte[] byteStart = start.GetAddressBytes();
            byte[] byteEnd = end.GetAddressBytes();

            bool blnResult = false;

            // Four bytes for IPv4 and sixteen for IPv6. An IPv4 start with an IPv6 end fails here.
            if (byteStart.Length == byteEnd.Length)
            {
                blnResult = true;
            }
            else
            {
                // Both ip versions differ.
                MessageDialog.ShowError(Resources.ERR_ADDRESSES_VERSION_DIFFER);
            }

            return blnResult;
        }

        private bool IsValidRange(System.Net.IPAddress start, System.Net.IPAddress end)
        {
            bool blnResult = true;

            // Range is not allowed to be equal. Start must be smaller than end.
            if (start.Equals(end))
            {
                MessageDialog.ShowError(Resources.ERR_IPRANGE);
                blnResult = false;
            }
            else
            {
                byte[] byteStart = start.GetAddressBytes();
                byte[] byteEnd = end.GetAddressBytes();

                for (int i = 0; i < byteStart.Length; i++)
                {
                    // Start must be smaller than end.
                    if (byteStart[i] > byteEnd[i])
                    {
                        MessageDialog.ShowError(Resources.ERR_IPRANGE);
                        blnResult = false;
                        break;
                    }
                    else if (byteStart[i] < byteEnd[i])
                    {
                        break;
                    }
                }
            }

            return blnResult;
        }

        /// <summary>
        /// Returns true when going through the range at 5 addresses
        /// per second would take an hour or more.
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        public bool WarnBigrange(System.Net.IPAddress start, System.Net.IPAddress end)
        {
            byte[] byteStart = start.GetAddressBytes();
            byte[] byteEnd = end.GetAddressBytes();
            bool blnResult = false;

            // Only called after IsValidRange, so the first differing byte of end is larger and the
            // count below is positive. Equal addresses return false.
            for (int i = 0; i < byteStart.Length; i++)
            {
                if (byteStart[i] != byteEnd[i])
                {
                    int lowerByteCount = byteStart.Length - (i + 1);
                    // Calculate number of addresses in range.
                    double addressCount = (byteEnd[i] - byteStart[i]) * Math.Pow(256, lowerByteCount);
                    // Calculate number of hours it would take.
                    double hours = Math.Round(addressCount / 5 / 3600);
                    if (hours >= 1)
                    {
                        blnResult = true;
                    }
                    break;
                }
            }

            return blnResult;
        }

    }
}
