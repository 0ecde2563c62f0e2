// Stand-in for Prism's MVVM helpers: property change notification and the view model locator.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Mvvm
{
    public abstract class BindableBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value)) return false;
            storage = value;
            RaisePropertyChanged(propertyName);
            return true;
        }

        protected void RaisePropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    /// <summary>
    /// A view that sets AutoWireViewModel gets, as its DataContext, the view model of the same
    /// name with "Model" appended, created by the container.
    /// </summary>
    public static class ViewModelLocator
    {
        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, (d, e) =>
            {
                if ((bool)e.NewValue && d is FrameworkElement view)
                {
                    var viewType = view.GetType();
                    view.DataContext = ServiceLocator.Current.GetInstance(viewType.Assembly.GetType(viewType.FullName + "Model", true));
                }
            }));

        public static bool GetAutoWireViewModel(DependencyObject element) => (bool)element.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject element, bool value) => element.SetValue(AutoWireViewModelProperty, value);
    }
}
