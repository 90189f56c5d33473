/*
 * Code-behind of the Wi-Fi Direct information view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class WifiDirectInformationView : UserControl
    {
        public WifiDirectInformationView()
        {
            InitializeComponent();
        }
    }
}
