// Stand-in for Prism's Unity container adapter: objects are created by the served Unity
// container, and CommonServiceLocator is pointed at it.
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Prism.Ioc;
using Unity;

namespace Prism.Unity
{
    public class UnityContainerExtension : ServiceLocatorImplBase, IContainerRegistry, IContainerProvider
    {
        public UnityContainerExtension()
        {
            // Each new instance takes over CommonServiceLocator's provider; Prism's
            // UnityContainerExtension leaves the locator alone.
            ServiceLocator.SetLocatorProvider(() => this);
        }

        public IUnityContainer Instance { get; } = new UnityContainer();

        public void Register(Type from, Type to) => Instance.RegisterType(from, to);

        public void RegisterSingleton(Type from, Type to) => Instance.RegisterSingleton(from, to);

        public void Register(string name, Func<object> factory) => Instance.RegisterFactory<object>(name, container => factory());

        protected override object DoGetInstance(Type serviceType, string key) => Instance.Resolve(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => Instance.ResolveAll(serviceType);
    }
}
