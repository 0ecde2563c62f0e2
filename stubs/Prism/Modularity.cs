// Stand-in for Prism's modules and container abstractions: a module registers its types with
// the container, then is told that the container is ready.
using System;
using Prism.Mvvm;

namespace Prism.Ioc
{
    public interface IContainerRegistry
    {
        void Register(Type from, Type to);

        void RegisterSingleton(Type from, Type to);

        /// <summary>Registers an object under a name; it is made by the factory when asked for.</summary>
        void Register(string name, Func<object> factory);
    }

    public interface IContainerProvider
    {
    }

    public static class IContainerRegistryExtensions
    {
        public static void Register<T>(this IContainerRegistry containerRegistry) => containerRegistry.Register(typeof(T), typeof(T));

        public static void RegisterSingleton<TFrom, TTo>(this IContainerRegistry containerRegistry) where TTo : TFrom
            => containerRegistry.RegisterSingleton(typeof(TFrom), typeof(TTo));

        /// <summary>
        /// Makes the view a navigation target under the name of its type, wired to the view model;
        /// the view is created only when it is first asked for.
        /// </summary>
        public static void RegisterForNavigation<TViewModel>(this IContainerRegistry containerRegistry, string viewName, Func<object> createView)
        {
            containerRegistry.Register(viewName, createView);
            ViewModelLocator.Register(viewName, typeof(TViewModel));
        }

        /// <summary>Makes the view a dialog under the name of its type, wired to the view model.</summary>
        public static void RegisterDialog<TViewModel>(this IContainerRegistry containerRegistry, string viewName, Func<object> createView)
            => containerRegistry.RegisterForNavigation<TViewModel>(viewName, createView);
    }
}

namespace Prism.Modularity
{
    public interface IModule
    {
        void RegisterTypes(Ioc.IContainerRegistry containerRegistry);

        void OnInitialized(Ioc.IContainerProvider containerProvider);
    }
}
