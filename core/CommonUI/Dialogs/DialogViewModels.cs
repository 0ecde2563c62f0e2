/*
 * View models for two Prism dialogs: a save-as prompt that returns a trimmed new method name, and
 * a notice with a single OK button. Each closes by raising RequestClose with a DialogResult, which
 * the dialog service passes to the caller's callback.
 */
using System;
using System.Collections.Generic;
using Prism.Commands;
using Prism.Mvvm;
using Prism.Services.Dialogs;
using Pegasus.Client.Core.Resources.Localization;

namespace Pegasus.Client.Core.CommonUI.Dialogs
{
    /// <summary>Asks for a method's new name; OK is refused while it is empty or taken.</summary>
    public class MethodSaveAsDialogViewModel : BindableBase, IDialogAware
    {
        /// <summary>
        /// Replaced by the "MethodList" parameter when the dialog opens. The check is exact and
        /// case-sensitive, so "assay" is allowed when "Assay" exists, but " Assay " is refused
        /// after trimming.
        /// </summary>
        private List<string> _methodList = new List<string>();
        private string _methodName;

        public MethodSaveAsDialogViewModel()
        {
            OkCommand = new DelegateCommand(
                () => RequestClose?.Invoke(new DialogResult(ButtonResult.OK, new DialogParameters { { "MethodName", MethodName.Trim() } })),
                () => !string.IsNullOrWhiteSpace(MethodName) && !_methodList.Contains(MethodName.Trim()));
            CancelCommand = new DelegateCommand(() => RequestClose?.Invoke(new DialogResult(ButtonResult.Cancel)));
        }

        public event Action<IDialogResult> RequestClose;

        public string Title => Strings.SaveAsTitle;

        public string MethodName
        {
            get => _methodName;
            set
            {
                SetProperty(ref _methodName, value);
                // Lets the OK button re-check its rule after every edit.
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        public DelegateCommand OkCommand { get; }

        public DelegateCommand CancelCommand { get; }

        public void OnDialogOpened(DialogParameters parameters)
        {
            parameters.TryGetValue("MethodList", out _methodList);
            parameters.TryGetValue("OriginalMethodName", out string originalMethodName);
            // Set through the property so that OK is re-checked; the old name itself counts as
            // taken if it is in the list.
            MethodName = originalMethodName;
        }
    }

    /// <summary>Shows what to do before the next sample is measured.</summary>
    public class CleanAndSampleDialogViewModel : IDialogAware
    {
        public CleanAndSampleDialogViewModel()
        {
            // OK closes the dialog with ButtonResult.OK and no parameters.
            OkCommand = new DelegateCommand(() => RequestClose?.Invoke(new DialogResult(ButtonResult.OK)));
        }

        public event Action<IDialogResult> RequestClose;

        public string Title { get; private set; }

        public string Message { get; private set; }

        public DelegateCommand OkCommand { get; }

        public void OnDialogOpened(DialogParameters parameters)
        {
            parameters.TryGetValue("title", out string title);
            parameters.TryGetValue("message", out string message);
            Title = title;
            Message = message;
        }
    }
}
