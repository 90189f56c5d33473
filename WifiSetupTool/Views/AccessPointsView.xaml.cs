/*
 * Code-behind of the access points view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class AccessPointsView : UserControl
    {
        public AccessPointsView()
        {
            InitializeComponent();
        }
    }
}
