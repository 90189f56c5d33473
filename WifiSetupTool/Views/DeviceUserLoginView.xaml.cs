/*
 * Code-behind of the device login view. Its password handler copies the PasswordBox text into the
 * DeviceUserLoginViewModel that must be the DataContext; any other DataContext makes the cast
 * throw.
 */
using System.Windows;
using System.Windows.Controls;
using Jalrovik.CSharp.Common.ViewModels;

namespace WifiSetupTool.Views
{
    public partial class DeviceUserLoginView : UserControl
    {
        public DeviceUserLoginView()
        {
            InitializeComponent();
        }

        // a PasswordBox's Password cannot be bound
        private void OnPasswordChanged(object sender, RoutedEventArgs e)
        {
            ((DeviceUserLoginViewModel)DataContext).Password = ((PasswordBox)sender).Password;
        }
    }
}
