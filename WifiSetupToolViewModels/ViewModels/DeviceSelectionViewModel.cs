/*
 * Runs the device list page. A background thread sets up device discovery, and found devices are
 * collected into a raw list. A 50 ms dispatcher timer moves them one at a time into the filtered,
 * sortable list bound to the screen, and typing a filter rebuilds that list from every device
 * moved so far while keeping the selection. Next logs out of a previously used device if the
 * choice changed, stops discovery and the timer, stores the device on the main view model and
 * opens the login page. Back stops the same work and navigates back.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Models;
using Jalrovik.CSharp.Common.Services;
using System.Threading;
using System.Net.Sockets;
using System.Windows;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class DeviceSelectionViewModel : ObservableObject, IPageViewModel
    {
        public string Name
        {
            get
            {
                return "Device List Dialog";
            }
        }

        private WifiSetupToolMainWindowViewModel mainVM { set; get; }
        /// <summary>
        /// Filled by OnAgentFound from the discoverer's events; it is only appended to, and the
        /// timer reads it through nextDeviceIndex.
        /// </summary>
        List<Device> JalrovikDevices;
        Boolean screenReady = true;
        Boolean isEasy;
        private Discoverer discoverer;
        private DeviceController deviceController;
        private Boolean changingScreen;
        /// <summary>
        /// Position in JalrovikDevices of the next device the timer will show; it only grows, apart
        /// from the one-step rollback after an exception.
        /// </summary>
        private int nextDeviceIndex = 0;
        private DispatcherTimer dispatcherTimer;

        private ListSortDirection sortDirection;
        private String deviceFilter;
        private Device device;
        /// <summary>
        /// The device the main view model held when the page was re-entered; NextPage compares it
        /// by reference with the new choice to decide on logout.
        /// </summary>
        private Device previousSelectedDevice;
        private Boolean iscancel;

        #region Commands
        private ICommand nextPageCommand;
        private ICommand prevPageCommand;
        private ICommand stopDiscoveryCommand;
        #endregion
        private CommandStub sortList;

        #region Drop Downs
        private ObservableCollection<Device> wifiDevices;
        #endregion

        private CollectionViewSource wifiDevicesSource;
        private LoggerService Log;
        /// <summary>
        /// Every device shown so far, before filtering; UpdateDeviceList filters it into
        /// WifiDevices.
        /// </summary>
        private List<Device> allWifiDevices;
        /// <summary>
        /// Once set, the no-device message is not shown again for this instance.
        /// </summary>
        private Boolean noDeviceFoundFlag;

        public DeviceSelectionViewModel(WifiSetupToolMainWindowViewModel mainVM, bool isEasy)
        {
            this.mainVM = mainVM;
            this.isEasy = isEasy;
            deviceFilter = "";
            allWifiDevices = new List<Device>();
            Log = new LoggerService(typeof(DeviceSelectionViewModel));

            WifiDevices = new ObservableCollection<Device>();
            JalrovikDevices = new List<Device>();
            deviceController = new DeviceController();

            // Discovery setup runs off the UI thread; the timer below starts at once and has
            // nothing to move until devices arrive.
            Thread discovererThread = new Thread(Discover);
            discovererThread.Start();

            dispatcherTimer = new DispatcherTimer();
            dispatcherTimer.Tick += new EventHandler(dispatcherTimer_Tick);
            // At 50 ms per tick, at most 20 devices reach the screen per second.
            dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, 50);
            dispatcherTimer.Start();
            changingScreen = false;
        }

        public void Reinitialize()
        {
            // Remembers the device chosen on the last visit so NextPage can log out of it if
            // another is picked, and restarts the timer that NextPage stopped.
            previousSelectedDevice = mainVM.TargetDevice;
            ScreenReady = true;
            changingScreen = false;
            dispatcherTimer.Start();
        }

        public string DeviceFilter
        {
            get
            {
                return deviceFilter;
            }
            set
            {
                if (deviceFilter != value)
                {
                    deviceFilter = value;
                    // Setting the filter rebuilds the visible list at once; it must not be null,
                    // because UpdateDeviceList lowercases it.
                    UpdateDeviceList();
                    OnPropertyChanged("DeviceFilter");
                }
            }
        }

        public Device TargetDevice
        {
            get
            {
                return device;
            }
            set
            {
                if (device != value)
                {
                    device = value;
                    OnPropertyChanged("TargetDevice");
                }
            }
        }
        public bool IsCancel
        {
            get { return iscancel; }
            set { iscancel = value; OnPropertyChanged("IsCancel"); }
        }

        public ICommand NextPageCommand
        {
            get
            {
                // Next is enabled only while a device is selected.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => NextPage(), p => TargetDevice != null));
            }
        }

        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => PrevPage()));
            }
        }

        public ICommand StopDiscoveryCommand
        {
            get
            {
                return stopDiscoveryCommand ?? (stopDiscoveryCommand = new RelayCommand(p => StopDiscovery()));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand(o =>
                {
                    ((System.Windows.Window)o).Close();
                }, (o => true));
            }
        }

        public ICommand SortList
        {
            get
            {
                if (sortList == null)
                {
                    sortList = new CommandStub();
                    sortList.OnExecuting += new CommandStub.ExecutingEventHandler(sortList_OnExecuting);
                }
                return sortList;
            }
        }

        public ObservableCollection<Device> WifiDevices
        {
            get
            {
                return wifiDevices;
            }
            set
            {
                wifiDevices = value;
                // A new CollectionViewSource is made for each assigned collection, so sorting set
                // on the earlier view does not carry over.
                wifiDevicesSource = new CollectionViewSource();
                wifiDevicesSource.Source = wifiDevices;
            }
        }

        public ListCollectionView WifiDevicesSource
        {
            get
            {
                // WPF gives an ObservableCollection a ListCollectionView, which is what allows
                // CustomSort in sortList_OnExecuting.
                return (ListCollectionView)wifiDevicesSource.View;
            }
        }

        public Boolean ScreenReady
        {
            get
            {
                return screenReady;
            }
            set
            {
                screenReady = value;
                OnPropertyChanged("ScreenReady");
            }
        }

        public void NextPage()
        {
            ScreenReady = false;
            mainVM.ShowLoadingScreen();

            // logout
            if (mainVM.UserToken != null && previousSelectedDevice != null)
            {
                // Reference comparison: the old token is released only when a different device
                // object is chosen, and clearing it means the next page has no token for the new
                // device.
                if (previousSelectedDevice != TargetDevice)
                {
                    deviceController.Logout(mainVM.UserToken, previousSelectedDevice.IP);
                    mainVM.UserToken = null;
                }
            }

            mainVM.TargetDevice = TargetDevice;
            StopDiscovery();
            dispatcherTimer.Stop();
            mainVM.HideLoadingScreen();
            mainVM.ChangeViewModel(new DeviceUserLoginViewModel(mainVM, TargetDevice, isEasy));
        }

        public void PrevPage()
        {
            changingScreen = true;
            StopDiscovery();
            dispatcherTimer.Stop();
            mainVM.GoBack();
        }

        public void StopDiscovery()
        {
            // The flag is set before the discoverer check, so if Discover has not yet created its
            // discoverer, it cancels right after creating it.
            IsCancel = true;
            if (discoverer != null)
                discoverer.Cancel();
        }

        public void Discover()
        {
            // Runs on the thread started in the constructor; the event handlers are attached only
            // after the discoverer is constructed.
            discoverer = new Discoverer(mainVM.Parameters);
            discoverer.AgentFound += new EventHandler<FoundEventArgs>(OnAgentFound);
            discoverer.DiscoverComplete += new Discoverer.ChangedEventHandler(OnDiscoverComplete);

            // stopped before the discovery was set up
            if (IsCancel)
                discoverer.Cancel();
        }

        public void SetWifiDevices(ObservableCollection<Device> wifiDevices)
        {
            // Assigns only the field; unlike the WifiDevices setter, it leaves wifiDevicesSource
            // on the previous collection.
            this.wifiDevices = wifiDevices;
        }

        #region EventHandlerMethods
        void OnAgentFound(object sender, FoundEventArgs e)
        {
            // Only records the device; the timer decides when it reaches the screen.
            JalrovikDevices.Add(new Device(e.Model, e.IP, e.Hostname));
        }

        void dispatcherTimer_Tick(object sender, EventArgs e)
        {
            // IF there is m-t-w data in the List, then show it in screen gradually
            try
            {
                // Moves one device per tick, in discovery order.
                if (JalrovikDevices.Count > 0 && nextDeviceIndex < JalrovikDevices.Count)
                {
                    allWifiDevices.Add(JalrovikDevices[nextDeviceIndex++]);

                    // Update Device List to Screen
                    UpdateDeviceList();
                }
            }
            catch (ArgumentOutOfRangeException)
            {
                // The post-increment has already run when the indexer throws, so stepping back by
                // one retries the same slot on the next tick, never going below zero.
                nextDeviceIndex = nextDeviceIndex <= 0 ? 0 : nextDeviceIndex - 1;
            }
        }

        void UpdateDeviceList()
        {
            Log.Info(">>>>> UpdateDeviceList()");
            Log.Info("UpdateDeviceList() - allWifiDevices count: " + allWifiDevices.Count.ToString());
            String filter = DeviceFilter;
            // An empty filter shows every device. Otherwise model and hostname are matched
            // case-insensitively and the IP as typed; for example, the filter "192.168" keeps a
            // device at 192.168.0.5.
            filter = filter.ToLower();

            // Saved before Clear, then put back whenever any device remains in the rebuilt list,
            // even if the saved device itself is filtered out.
            Device prevTargetDevice = TargetDevice;
            WifiDevices.Clear();


            foreach (Device d in allWifiDevices)
            {
                if (filter == "")
                {
                    WifiDevices.Add(d);
                    continue;
                }

                if (d.Model.ToLower().Contains(filter)
                    || d.IP.Contains(filter)
                    || d.Hostname.ToLower().Contains(filter))
                {
                    WifiDevices.Add(d);
                }

            }

            // To remember the selected device in the updated Device List
            if (WifiDevices.Count > 0 && prevTargetDevice != null)
            {
                TargetDevice = prevTargetDevice;
            }
            Log.Info("<<<<< UpdateDeviceList()");
        }

        void sortList_OnExecuting(object parameter)
        {
            // The parameter is the column name: "IP" uses the custom Sort object, and any other
            // name becomes a property sort description.
            String column = (String)parameter;

            wifiDevicesSource.SortDescriptions.Clear();
            if (column == "IP")
            {
                Sort sortObject = new Sort(sortDirection);

                sortObject.SetIsDevice();
                WifiDevicesSource.CustomSort = sortObject;
            }
            else
            {
                WifiDevicesSource.SortDescriptions.Add(new SortDescription(column, sortDirection));
            }
            // The direction flips after every sort and is shared by all columns; it starts as
            // Ascending, the enum's default, so the first click sorts ascending and the next
            // descending.
            sortDirection = sortDirection == ListSortDirection.Ascending ? ListSortDirection.Descending : ListSortDirection.Ascending;
        }

        void OnDiscoverComplete(object sender, EventArgs e)
        {
            StopDiscovery();
            // Shows the no-device message at most once, only if no device was reported and the
            // user is not leaving through Back.
            if (!changingScreen && !noDeviceFoundFlag && JalrovikDevices.Count == 0)
            {
                noDeviceFoundFlag = true;
                System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    MessageDialog.ShowInfo(Resources.INFO_NODEVICEDISCOVERED);
                }));
            }
        }
        #endregion
    }
}
