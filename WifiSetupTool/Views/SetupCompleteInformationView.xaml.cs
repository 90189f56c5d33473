/*
 * Code-behind of the setup complete information view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class SetupCompleteInformationView : UserControl
    {
        public SetupCompleteInformationView()
        {
            InitializeComponent();
        }
    }
}
