/*
 * Code-behind of the discovery mode selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class DiscoveryModeSelectionView : UserControl
    {
        public DiscoveryModeSelectionView()
        {
            InitializeComponent();
        }
    }
}
