/*
 * Wraps WPF's MessageBox so callers get their own result enum and pass a warning flag instead of
 * choosing an icon.
 */
using System.Windows;
using Pegasus.Client.Core.Resources.Localization;

namespace Pegasus.Client.Modules.PlatformLib
{
    public static class MessageBoxWPF
    {
        /// <summary>The values of WPF's MessageBoxResult.</summary>
        public enum MessageBoxResultWPF
        {
            None = 0,
            OK = 1,
            Cancel = 2,
            Yes = 6,
            No = 7
        }

        public static MessageBoxResultWPF Show(string text, string title, MessageBoxButton button, bool isWarning)
        {
            // The cast works by number, which is valid because each member equals WPF's
            // MessageBoxResult of the same name.
            return (MessageBoxResultWPF)MessageBox.Show(text, title, button, isWarning ? MessageBoxImage.Warning : MessageBoxImage.None);
        }
    }

    public static class ConfirmSequenceDeleteDialog
    {
        public static string Title => Strings.ConfirmDeleteTitle;
    }
}
