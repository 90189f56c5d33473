/*
 * Code-behind of the PIN generation view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WifiSetupTool.Views
{
    public partial class GeneratePINView : UserControl
    {
        public GeneratePINView()
        {
            InitializeComponent();
        }
    }
}
