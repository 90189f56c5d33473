/*
 * Moves on from the manual setup information page, choosing the route by the application's
 * connection mode. In NETWORK mode it goes straight to WifiSetupTypeSelectionViewModel. Otherwise
 * it shows the loading screen and, on an STA worker thread, fetches the model name through PJL if
 * none is known and switches Wi-Fi on if needed. It then creates an AccessPointsViewModel and
 * starts two threads: one makes it the current page and the other fills its access point list.
 * canProceedToNextPage carries the worker's decision between these steps.
 */
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Services;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class ManualSetupInformationViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }

        #region Fields
        private bool canProceedToNextPage = false;
        #endregion

        private LoggerService Log;
        /// <summary>
        /// Created on the worker thread in NextPage. It is shared by the thread that shows the page
        /// and the thread that loads its list.
        /// </summary>
        private AccessPointsViewModel accessPointsViewModel;
        public ManualSetupInformationViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            Log = new LoggerService(typeof(ManualSetupInformationViewModel));
            this.mainVM = mainVM;
        }

        public string Name
        {
            get { return "Manual Configuration Dialog"; }
        }
        public void Reinitialize() { }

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

        public void NextPage()
        {
            if (mainVM.ApplicationData.ApplicationMode == Models.ApplicationData.Connection.NETWORK)
            {
                mainVM.ChangeViewModel(new WifiSetupTypeSelectionViewModel(mainVM));
            }
            else
            {
                mainVM.SetLoadingMessage(Models.OID.PLEASE_WAIT);
                mainVM.ShowLoadingScreen();
                System.Threading.Thread setupThread;
                setupThread = new Thread(() =>
                {

                    // Starts true so that a model name that is already known skips the PJL query.
                    bool IsModelNameSuccess = true;
                    // Reset on each run so a result from an earlier attempt does not carry over.
                    canProceedToNextPage = false;
                    // try to get model name only if it is empty
                    if (string.IsNullOrEmpty(mainVM.ApplicationData.ModelName))
                    {
                        IsModelNameSuccess = mainVM.GetModelNameThroughPJL();
                    }
                    // Wi-Fi is switched on only when the model name is known and the device
                    // reports Wi-Fi off. If the mail slot is unavailable, the flag stays false.
                    // When Wi-Fi is already on, or the PJL lookup failed, the else branch sets the
                    // flag true, but the check below also needs IsModelNameSuccess, so a failed
                    // lookup still ends with the loading screen hidden.
                    if (IsModelNameSuccess && !mainVM.IsWifiON())
                    {
                        if (mainVM.ClientMailSlotIsAvailable)
                        {
                            canProceedToNextPage = mainVM.TurnONWifi();
                        }
                    }
                    else { canProceedToNextPage = true; }
                    if (IsModelNameSuccess && canProceedToNextPage)
                    {
                        // The earlier device response and access point list are cleared before the
                        // new page is built, so it starts from empty state.
                        mainVM.ClearDeviceResponse();
                        mainVM.ClearAccessPointsList();
                        this.accessPointsViewModel = new AccessPointsViewModel(mainVM);
                        // Both threads start at once and neither waits for the other, so showing
                        // the page and loading its list run at the same time.
                        Thread accessPointsViewThread = new Thread(new ThreadStart(ExecuteThreadForAccessPointsView));
                        Thread accessPointsListThread = new Thread(accessPointsViewModel.GetAccessPointsList);
                        accessPointsViewThread.Start();
                        accessPointsListThread.Start();
                    }
                    else
                    {
                        mainVM.HideLoadingScreen();
                    }
                    // These lines process this thread's queued dispatcher work and then let the
                    // worker exit.
                    Dispatcher.CurrentDispatcher.BeginInvokeShutdown(DispatcherPriority.Background);
                    Dispatcher.Run();
                });
                setupThread.SetApartmentState(ApartmentState.STA);
                setupThread.Start();
            }
        }

        /// <summary>
        /// Visible only in USB mode. Otherwise the value is Hidden, which keeps the element's
        /// layout space.
        /// </summary>
        public Visibility IsUSBMode
        {
            get
            {
                return mainVM.ApplicationData.ApplicationMode == Models.ApplicationData.Connection.USB ? Visibility.Visible : Visibility.Hidden;
            }
        }

        /// <summary>
        /// This method is used to display the view with access point settings
        /// </summary>
        private void ExecuteThreadForAccessPointsView()
        {
            mainVM.ChangeViewModel(accessPointsViewModel);
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }
    }
}
