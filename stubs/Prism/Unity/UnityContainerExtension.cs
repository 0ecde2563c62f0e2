// Stand-in for Prism's Unity container adapter: objects are created by the served Unity
// container, and CommonServiceLocator is pointed at it.
using System;
using System.Collections.Generic;
using CommonServiceLocator;
using Unity;

namespace Prism.Unity
{
    public class UnityContainerExtension : ServiceLocatorImplBase
    {
        public UnityContainerExtension()
        {
            ServiceLocator.SetLocatorProvider(() => this);
        }

        public IUnityContainer Instance { get; } = new UnityContainer();

        protected override object DoGetInstance(Type serviceType, string key) => Instance.Resolve(serviceType, key);

        protected override IEnumerable<object> DoGetAllInstances(Type serviceType) => Instance.ResolveAll(serviceType);
    }
}
