/*
 * Code-behind of the Wi-Fi configuration selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class WifiConfigSelectionView : UserControl
    {
        public WifiConfigSelectionView()
        {
            InitializeComponent();
        }
    }
}
