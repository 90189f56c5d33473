/*
 * Code-behind of the connect-to-LAN information view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class ConnectToLANInformationView : UserControl
    {
        public ConnectToLANInformationView()
        {
            InitializeComponent();
        }
    }
}
