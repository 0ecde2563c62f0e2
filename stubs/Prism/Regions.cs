// Stand-in for Prism's regions and navigation: a region holds named views, shows one at a time,
// and navigates by finding or creating the named view, asking the active view to confirm,
// telling both view models, and activating the new view.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Prism.Regions
{
    /// <summary>Named values handed on by a navigation or a dialog.</summary>
    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        public object this[string key] => _entries.FirstOrDefault(e => e.Key == key).Value;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries)
            {
                if (entry.Key == key && entry.Value is T typed)
                {
                    value = typed;
                    return true;
                }
            }
            value = default;
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class NavigationContext
    {
        public NavigationContext(string target, NavigationParameters parameters)
        {
            Target = target;
            Parameters = parameters ?? new NavigationParameters();
        }

        public string Target { get; }

        public NavigationParameters Parameters { get; }
    }

    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public interface IRegion
    {
        object ActiveView { get; }

        object GetView(string viewName);

        void Add(object view, string viewName);

        void Remove(object view);

        void Activate(object view);

        void RequestNavigate(string target, NavigationParameters navigationParameters);
    }

    public class Region : IRegion
    {
        private readonly List<KeyValuePair<string, object>> _views = new List<KeyValuePair<string, object>>();

        /// <summary>Raised with the view that becomes active, so that a host can show it.</summary>
        public event Action<object> Activated;

        public object ActiveView { get; private set; }

        public object GetView(string viewName) => _views.FirstOrDefault(v => v.Key == viewName).Value;

        public void Add(object view, string viewName) => _views.Add(new KeyValuePair<string, object>(viewName, view));

        public void Remove(object view)
        {
            // A view that is not in the region is ignored here, whereas Prism's Region.Remove
            // throws ArgumentException for it.
            _views.RemoveAll(v => v.Value == view);
            if (ActiveView == view) ActiveView = null;
        }

        public void Activate(object view)
        {
            ActiveView = view;
            Activated?.Invoke(view);
        }

        public void RequestNavigate(string target, NavigationParameters navigationParameters)
        {
            var context = new NavigationContext(target, navigationParameters);
            // Only the first of view and view model that implements IConfirmNavigationRequest is
            // asked, and a refusal drops the request silently; Prism asks the view and then its
            // view model in turn.
            var confirm = NavigationAware<IConfirmNavigationRequest>(ActiveView).FirstOrDefault();
            if (confirm == null)
            {
                Navigate(context);
            }
            else
            {
                confirm.ConfirmNavigationRequest(context, accepted =>
                {
                    if (accepted) Navigate(context);
                });
            }
        }

        private void Navigate(NavigationContext context)
        {
            foreach (var aware in NavigationAware<INavigationAware>(ActiveView))
            {
                aware.OnNavigatedFrom(context);
            }

            var view = _views.Where(v => v.Key == context.Target)
                .Select(v => v.Value)
                .FirstOrDefault(v => NavigationAware<INavigationAware>(v).All(aware => aware.IsNavigationTarget(context)));
            if (view == null)
            {
                // An unregistered target throws here, and the exception reaches the caller of
                // RequestNavigate; Prism catches it and reports a failed navigation result
                // instead.
                view = ServiceLocator.Current.GetInstance<object>(context.Target);
                Add(view, context.Target);
            }

            Activate(view);
            foreach (var aware in NavigationAware<INavigationAware>(view))
            {
                aware.OnNavigatedTo(context);
            }
        }

        /// <summary>The view itself and its view model, where they take part in navigation.</summary>
        private static IEnumerable<T> NavigationAware<T>(object view) where T : class
        {
            if (view is T self) yield return self;
            if (view is DependencyObject element && DataContextOf(element) is T viewModel) yield return viewModel;
        }

        private static object DataContextOf(DependencyObject element) => (element as FrameworkElement)?.DataContext;
    }

    public class RegionCollection
    {
        private readonly Dictionary<string, IRegion> _regions = new Dictionary<string, IRegion>();

        /// <summary>The region of this name; it is created when first asked for.</summary>
        public IRegion this[string regionName]
        {
            get
            {
                // Any name gives a region, created on first lookup, whereas Prism's
                // RegionCollection throws KeyNotFoundException for a name that no control has
                // registered.
                if (!_regions.TryGetValue(regionName, out var region))
                {
                    _regions[regionName] = region = new Region();
                }
                return region;
            }
        }
    }

    public interface IRegionManager
    {
        RegionCollection Regions { get; }

        void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters);
    }

    public class RegionManager : IRegionManager
    {
        public RegionCollection Regions { get; } = new RegionCollection();

        public void RequestNavigate(string regionName, string source, NavigationParameters navigationParameters)
        {
            Regions[regionName].RequestNavigate(source, navigationParameters);
        }
    }
}
