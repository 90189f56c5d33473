using System.Windows;
using HelperClasses.Properties;

namespace Jalrovik.CSharp.Common.Helpers
{
    /// <summary>
    /// The tool's message boxes, titled with the tool's name.
    /// </summary>
    public static class MessageDialog
    {
        public static void ShowError(string text)
        {
            MessageBox.Show(text, Resources.AppTitle, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public static void ShowInfo(string text)
        {
            MessageBox.Show(text, Resources.AppTitle, MessageBoxButton.OK, MessageBoxImage.Information);
        }

        /// <summary>
        /// Asks whether to quit the tool; true when the user answers Yes.
        /// </summary>
        public static bool ShowExitDialog()
        {
            return MessageBox.Show(Resources.ExitDialog_Message, Resources.AppTitle, MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes;
        }
    }
}
