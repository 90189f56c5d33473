/*
 * Copies the SNMP, login and command center passwords from password boxes into the
 * CommunicationSettingsViewModel whenever one of them changes.
 */
using System.Windows;
using System.Windows.Controls;
using Jalrovik.CSharp.Common.ViewModels;

namespace WifiSetupTool.Views
{
    public partial class CommunicationSettingsView : UserControl
    {
        public CommunicationSettingsView()
        {
            InitializeComponent();
        }

        #region Password boxes (a PasswordBox's Password cannot be bound)
        /// <summary>
        /// Casts DataContext on every use, so a handler fires correctly only while DataContext is a
        /// CommunicationSettingsViewModel. Any other type throws InvalidCastException.
        /// </summary>
        private CommunicationSettingsViewModel ViewModel
        {
            get { return (CommunicationSettingsViewModel)DataContext; }
        }

        /// <summary>
        /// Each handler passes the box's full Password text, not just the change, so the view model
        /// matches what was typed.
        /// </summary>
        private void OnSnmpPasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.SnmpPassword = ((PasswordBox)sender).Password;
        }

        private void OnLoginPasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.LoginPassword = ((PasswordBox)sender).Password;
        }

        private void OnCommandCenterPasswordChanged(object sender, RoutedEventArgs e)
        {
            ViewModel.CommandCenterPassword = ((PasswordBox)sender).Password;
        }
        #endregion
    }
}
