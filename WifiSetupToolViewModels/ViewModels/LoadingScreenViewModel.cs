/*
 * Supplies the text shown on the loading screen. It copies the main view model's loading message
 * once, at construction, and later changes reach the screen only through the LoadingMessageLSVM
 * setter.
 */
using Jalrovik.CSharp.Common.Helpers;
using Jalrovik.CSharp.Common.Services;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class LoadingScreenViewModel : ObservableObject
    {
        private WifiSetupToolMainWindowViewModel mainVM;
        private LoggerService Log;

        public LoadingScreenViewModel(WifiSetupToolMainWindowViewModel mainVM)
        {
            this.Log = new LoggerService(typeof(LoadingScreenViewModel));
            this.mainVM = mainVM;
            // Copied into the field, not through the setter, so no change notification is raised
            // during construction.
            this.loadingMessageLSVM = mainVM.LoadingMessage;
        }

        private string loadingMessageLSVM;
        public string LoadingMessageLSVM
        {
            get
            {
                return this.loadingMessageLSVM;
            }
            set
            {
                this.loadingMessageLSVM = value;
                OnPropertyChanged("LoadingMessageLSVM");
            }
        }
    }
}
