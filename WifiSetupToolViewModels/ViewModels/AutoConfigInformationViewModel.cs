/*
 * Final information page of the wizard: creating it marks setup as finished on the main view
 * model, Finish closes the window passed as the command parameter, and Back returns through the
 * main view model's navigation.
 */
using System;
using System.Windows.Input;
using HelperClasses.Properties;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class AutoConfigInformationViewModel : ObservableObject, IPageViewModel
    {
        // Commands
        private ICommand prevPageCommand;

        private WifiSetupToolMainWindowViewModel mainVM { set; get; }

        public AutoConfigInformationViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.mainVM = mainVM;
            this.mainVM.SetupFinished = true;
        }

        public String Name
        {
            get
            {
                return "Automatic Configuration Dialog";
            }
        }

        public void Reinitialize()
        {
        }

        public ICommand FinishCommand
        {
            get
            {
                // Always executable; a new command is created on each read, and the parameter must
                // be a Window.
                return new RelayCommand(o =>
                {
                    ((System.Windows.Window)o).Close();
                }, (o => true));
            }
        }

        public ICommand PrevPageCommand
        {
            get
            {
                return prevPageCommand ?? (prevPageCommand = new RelayCommand(p => PrevPage()));
            }
        }

        public void PrevPage()
        {
            mainVM.GoBack();
        }

    }
}
