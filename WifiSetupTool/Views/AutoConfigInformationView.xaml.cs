/*
 * Code-behind of the auto-configuration information view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class AutoConfigInformationView : UserControl
    {
        public AutoConfigInformationView()
        {
            InitializeComponent();
        }
    }
}
