/*
 * Information page shown before manual configuration: Next moves on to the manual configuration
 * selection page, Back returns through the main view model, and Cancel closes the window supplied
 * as the command parameter.
 */
using System;
using System.Windows.Input;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class ConnectToLANInformationViewModel : ObservableObject, IPageViewModel
    {
        // Commands
        private ICommand nextPageCommand;
        private ICommand prevPageCommand;

        private WifiSetupToolMainWindowViewModel mainVM { set; get; }

        public ConnectToLANInformationViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
        }

        public String Name
        {
            get
            {
                return "LAN Configuration Dialog";
            }
        }

        public void Reinitialize()
        {
        }

        public ICommand NextPageCommand
        {
            get
            {
                // Both navigation commands are created once and cached; neither has a can-execute
                // condition, so they are always enabled.
                return nextPageCommand ?? (nextPageCommand = new RelayCommand(p => NextPage()));
            }
        }

        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => PrevPage()));
            }
        }

        public ICommand CancelCommand
        {
            get
            {
                // Built anew on each read; the parameter must be a Window, or the cast throws.
                return new RelayCommand(o =>
               {
                   ((System.Windows.Window)o).Close();
               }, (o => true));
            }
        }

        public void NextPage()
        {
            // A fresh selection page is created on each Next, with true passed as its second
            // argument.
            mainVM.ChangeViewModel(new ManualConfigSelectionViewModel(mainVM, true));
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

    }
}
