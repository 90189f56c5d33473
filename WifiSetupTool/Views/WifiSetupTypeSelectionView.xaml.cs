/*
 * Code-behind of the Wi-Fi setup type selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class WifiSetupTypeSelectionView : UserControl
    {
        public WifiSetupTypeSelectionView()
        {
            InitializeComponent();
        }
    }
}
