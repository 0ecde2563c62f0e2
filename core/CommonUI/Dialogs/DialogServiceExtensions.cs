using System;
using System.Threading.Tasks;
using Prism.Services.Dialogs;

namespace Pegasus.Client.Core.CommonUI.Dialogs
{
    public static class DialogServiceExtensions
    {
        /// <summary>Modal: the callback has run when this returns.</summary>
        public static void ShowMethodSaveAsDialog(this IDialogService dialogService, DialogParameters parameters, Action<IDialogResult> callback)
        {
            dialogService.ShowDialog(nameof(MethodSaveAsDialog), parameters, callback);
        }

        /// <summary>Asks the user to clean the instrument and load the next sample; ends when closed.</summary>
        public static Task<IDialogResult> ShowCleanAndSampleDialogAsync(this IDialogService dialogService, string title, string message)
        {
            var closed = new TaskCompletionSource<IDialogResult>();
            dialogService.Show(nameof(CleanAndSampleDialog), new DialogParameters { { "title", title }, { "message", message } }, closed.SetResult);
            return closed.Task;
        }
    }
}
