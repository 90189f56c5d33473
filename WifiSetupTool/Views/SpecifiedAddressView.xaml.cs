/*
 * Code-behind of the specified address view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class SpecifiedAddressView : UserControl
    {
        public SpecifiedAddressView()
        {
            InitializeComponent();
        }
    }
}
