/*
 * Implements the file and dispatcher service interfaces for WPF; only the file dialogs have
 * behaviour.
 */
using Microsoft.Win32;

namespace Pegasus.Client.Core.Infrastructure.Services
{
    /// <summary>WPF's own open and save file dialogs.</summary>
    public class FileDialogService : IFileDialogService
    {
        public string ShowOpenFileDialog(string filter)
        {
            var dialog = new OpenFileDialog { Filter = filter };
            // ShowDialog returns null or false when the dialog is cancelled or closed, and both
            // give a null path.
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }

        public string ShowSaveFileDialog(string filter)
        {
            var dialog = new SaveFileDialog { Filter = filter };
            return dialog.ShowDialog() == true ? dialog.FileName : null;
        }
    }

    public class DispatcherService : IDispatcherService
    {
    }

    public class InformationDialogService : IInformationDialogService
    {
    }
}
