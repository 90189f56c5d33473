/*
 * Copies the WEP key and pre-shared key typed into password boxes into the
 * AccessPointSettingsViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using Jalrovik.CSharp.Common.ViewModels;

namespace WifiSetupTool.Views
{
    public partial class AccessPointSettingsView : UserControl
    {
        public AccessPointSettingsView()
        {
            InitializeComponent();
        }

        // a PasswordBox's Password cannot be bound
        private void OnWEPKeyChanged(object sender, RoutedEventArgs e)
        {
            ((AccessPointSettingsViewModel)DataContext).WEPKey = ((PasswordBox)sender).Password;
        }

        /// <summary>
        /// Each change passes the box's whole current text. The cast throws if DataContext is not
        /// an AccessPointSettingsViewModel.
        /// </summary>
        private void OnPreSharedKeyChanged(object sender, RoutedEventArgs e)
        {
            ((AccessPointSettingsViewModel)DataContext).PreSharedKey = ((PasswordBox)sender).Password;
        }
    }
}
