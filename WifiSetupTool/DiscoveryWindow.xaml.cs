using System.Windows;

namespace WifiSetupTool
{
    /// <summary>
    /// The discovery window: DataContext MainDiscoveryWindowViewModel, whose CloseAction closes it.
    /// </summary>
    public partial class DiscoveryWindow : Window
    {
        /// <summary>
        /// InitializeComponent loads the XAML; named controls are null before it runs.
        /// </summary>
        public DiscoveryWindow()
        {
            InitializeComponent();
        }
    }
}
