using System.Windows;

namespace WifiSetupTool
{
    /// <summary>
    /// The loading window: DataContext LoadingScreenViewModel, shows its LoadingMessageLSVM.
    /// </summary>
    public partial class LoadingWindow : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML; named controls are null before it runs.
        /// </summary>
        public LoadingWindow()
        {
            InitializeComponent();
        }
    }
}
