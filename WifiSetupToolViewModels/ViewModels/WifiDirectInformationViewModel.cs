/*
 * Backs an information page in the Wi-Fi setup flow that offers only navigation. Next builds a
 * ManualConfigSelectionViewModel, passing false as its second argument, and hands it to the main
 * view model. Back asks the main view model to return to the previous page, and Cancel closes the
 * Window passed as the command parameter.
 */
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;
using System.Windows;
using System.Windows.Input;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class WifiDirectInformationViewModel : ObservableObject, IPageViewModel
    {
        private WifiSetupToolMainWindowViewModel mainVM { get; set; }
        public string Name
        {
            get
            {
                return "Wifi Configuration Dialog";
            }
        }
        public WifiDirectInformationViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        public void Reinitialize()
        {
            
        }

        /// <summary>
        /// The next and back commands are built once and cached, while CancelCommand returns a new
        /// command on each read.
        /// </summary>
        private ICommand nextPageCommand;
        public ICommand NextPageCommand
        {
            get
            {
                return nextPageCommand ?? (nextPageCommand = new RelayCommand((p) =>
                {
                    NextPage();
                }));
            }
        }

        private ICommand prevPageCommand;
        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand((p) =>
                {
                    PrevPage();
                }));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                return new RelayCommand((o) =>
                {
                    ((Window)o).Close();
                },
                    (o) => { return true; });
            }
        }

        public void NextPage()
        {
            this.mainVM.ChangeViewModel(new ManualConfigSelectionViewModel(this.mainVM, false));
        }

        public void PrevPage()
        {
            this.mainVM.GoBack();
        }
    }
}
