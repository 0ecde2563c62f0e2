// Stand-in for Prism's MVVM helpers: property change notification and the view model locator.
using System;
using System.Collections.Generic;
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
    /// A view that sets AutoWireViewModel gets, as its DataContext, the view model registered
    /// with its type's name, created by the container.
    /// </summary>
    public static class ViewModelLocator
    {
        private static readonly Dictionary<string, Type> ViewModelTypes = new Dictionary<string, Type>();

        public static readonly DependencyProperty AutoWireViewModelProperty = DependencyProperty.RegisterAttached(
            "AutoWireViewModel", typeof(bool), typeof(ViewModelLocator), new PropertyMetadata(false, (d, e) =>
            {
                if ((bool)e.NewValue && d is FrameworkElement view)
                {
                    // Only view names registered through RegisterForNavigation or RegisterDialog
                    // are found, and any other view throws KeyNotFoundException; Prism falls back
                    // to naming conventions and leaves DataContext unset when nothing matches.
                    view.DataContext = ServiceLocator.Current.GetInstance(ViewModelTypes[view.GetType().Name]);
                }
            }));

        public static bool GetAutoWireViewModel(DependencyObject element) => (bool)element.GetValue(AutoWireViewModelProperty);

        public static void SetAutoWireViewModel(DependencyObject element, bool value) => element.SetValue(AutoWireViewModelProperty, value);

        internal static void Register(string viewTypeName, Type viewModelType) => ViewModelTypes[viewTypeName] = viewModelType;
    }
}
