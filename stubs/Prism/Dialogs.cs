// Stand-in for Prism's dialog service: a dialog is a view registered by name whose view model
// is IDialogAware; it is shown in a window, modal or not, and its result is handed to a callback.
using System;
using System.Windows;
using CommonServiceLocator;
using Prism.Regions;

namespace Prism.Services.Dialogs
{
    public enum ButtonResult
    {
        None = 0,
        OK = 1,
        Cancel = 2
    }

    public class DialogParameters : NavigationParameters
    {
    }

    public interface IDialogResult
    {
        ButtonResult Result { get; }

        DialogParameters Parameters { get; }
    }

    public class DialogResult : IDialogResult
    {
        public DialogResult(ButtonResult result, DialogParameters parameters = null)
        {
            Result = result;
            Parameters = parameters ?? new DialogParameters();
        }

        public ButtonResult Result { get; }

        public DialogParameters Parameters { get; }
    }

    public interface IDialogAware
    {
        string Title { get; }

        event Action<IDialogResult> RequestClose;

        void OnDialogOpened(DialogParameters parameters);
    }

    public interface IDialogService
    {
        void Show(string name, DialogParameters parameters, Action<IDialogResult> callback);

        void ShowDialog(string name, DialogParameters parameters, Action<IDialogResult> callback);
    }

    public class DialogService : IDialogService
    {
        public void Show(string name, DialogParameters parameters, Action<IDialogResult> callback) => ShowWindow(name, parameters, callback, false);

        public void ShowDialog(string name, DialogParameters parameters, Action<IDialogResult> callback) => ShowWindow(name, parameters, callback, true);

        private static void ShowWindow(string name, DialogParameters parameters, Action<IDialogResult> callback, bool modal)
        {
            var view = (FrameworkElement)ServiceLocator.Current.GetInstance<object>(name);
            var dialog = (IDialogAware)view.DataContext;
            IDialogResult result = null;
            var window = new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                Owner = Application.Current?.MainWindow
            };
            // Closing is never vetoed and the view model is not told afterwards: Prism's
            // IDialogAware also declares CanCloseDialog and OnDialogClosed, and Prism's dialog
            // service calls them around closing.
            dialog.RequestClose += r =>
            {
                result = r;
                window.Close();
            };
            window.Closed += (s, e) => callback?.Invoke(result ?? new DialogResult(ButtonResult.None));
            dialog.OnDialogOpened(parameters);
            window.Title = dialog.Title;
            if (modal) window.ShowDialog();
            else window.Show();
        }
    }
}
