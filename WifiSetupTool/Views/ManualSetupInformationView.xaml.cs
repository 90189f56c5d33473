/*
 * Code-behind of the manual setup information view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class ManualSetupInformationView : UserControl
    {
        public ManualSetupInformationView()
        {
            InitializeComponent();
        }
    }
}
