/*
 * Hosts the discovery wizard's pages and moves between them with a stack. The constructor starts
 * on the discovery mode selection page, and that page stays at the bottom of the stack.
 * ChangeViewModel shows a page and pushes it, keeping the current page on top. GoBack shows the
 * page beneath the top and pops. Pages reach the outer Wi-Fi window view model, and its shared
 * parameters, through WifiWindow.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using Jalrovik.CSharp.Common.Helpers;

namespace Jalrovik.CSharp.Common.ViewModels
{
    public class MainDiscoveryWindowViewModel : ObservableObject
    {
        private Stack<IPageViewModel> viewmodelFlow;
        private WifiSetupToolMainWindowViewModel wifiWindow;

        public MainDiscoveryWindowViewModel(WifiSetupToolMainWindowViewModel wifiWindow)
        {
            this.WifiWindow = wifiWindow;
            this.CurrentPageViewModel = new DiscoveryModeSelectionViewModel(this);
            this.viewmodelFlow = new Stack<IPageViewModel>();
            this.viewmodelFlow.Push(CurrentPageViewModel);
        }

        /// <summary>
        /// set and get WifiWindow
        /// </summary>

        public WifiSetupToolMainWindowViewModel WifiWindow
        {
            get
            {
                return this.wifiWindow;
            }
            set
            {
                this.wifiWindow = value;
            }
        }

        public bool CanClose { get; set; }

        public System.Action CloseAction { get; set; }

        private RelayCommand closeCommand;
        public ICommand CloseCommand
        {
            get
            {
                // Created once on first access. Whether it can run follows CanClose, which starts
                // false.
                return this.closeCommand ??
                       (this.closeCommand = new RelayCommand(param => this.Close(), param => this.CanClose));
            }
        }

        private IPageViewModel currentPageViewModel;
        /// <summary>
        /// get and set current page
        /// </summary>

        public IPageViewModel CurrentPageViewModel
        {
            get
            {
                return this.currentPageViewModel;
            }
            set
            {
                // Raises the change only when a different instance is set. Pushing the same page
                // twice still adds two stack entries.
                if (this.currentPageViewModel != value)
                {
                    this.currentPageViewModel = value;
                    OnPropertyChanged("CurrentPageViewModel");
                }
            }
        }

        /// <summary>
        /// change and push stacked view model
        /// </summary>
        /// <param name="page"></param>

        public void ChangeViewModel(IPageViewModel page)
        {
            this.CurrentPageViewModel = page;
            this.viewmodelFlow.Push(CurrentPageViewModel);
        }

        /// <summary>
        /// go back to previous stacked view model
        /// </summary>

        public void GoBack()
        {
            // Stack enumeration starts at the top, so element 1 is the previous page. With only
            // the first page on the stack, ElementAt throws before Pop, and the stack is left
            // unchanged.
            this.CurrentPageViewModel = this.viewmodelFlow.ElementAt(1);
            this.viewmodelFlow.Pop();
        }

        /// <summary>
        /// close discovery window
        /// </summary>

        public void Close()
        {
            // Does nothing until the window sets CloseAction.
            if (CloseAction != null)
            {
                CloseAction();
            }
        }
    }
}
