/*
 * Code-behind of the device selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class DeviceSelectionView : UserControl
    {
        public DeviceSelectionView()
        {
            InitializeComponent();
        }
    }
}
