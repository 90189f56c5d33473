/*
 * Code-behind of the manual configuration selection view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class ManualConfigSelectionView : UserControl
    {
        public ManualConfigSelectionView()
        {
            InitializeComponent();
        }
    }
}
