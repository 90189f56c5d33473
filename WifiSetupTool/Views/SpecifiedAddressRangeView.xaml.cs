/*
 * Code-behind of the specified address range view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class SpecifiedAddressRangeView : UserControl
    {
        public SpecifiedAddressRangeView()
        {
            InitializeComponent();
        }
    }
}
