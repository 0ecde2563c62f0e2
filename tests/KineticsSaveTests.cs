using System;
using System.Collections.Generic;
using System.Linq;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Modules.Kinetics;
using Pegasus.Common.Contracts.DataEngine;
using Prism.Events;
using Prism.Regions;
using Prism.Unity;
using SecurityInterfaces;
using Stubs;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kinetics.Tests
{
    /// <summary>Stands where the setup view is, and keeps what navigation hands it.</summary>
    public class NavigationTarget : INavigationAware
    {
        public List<NavigationParameters> Arrivals { get; } = new List<NavigationParameters>();

        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedTo(NavigationContext navigationContext) => Arrivals.Add(navigationContext.Parameters);

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }

    public class KineticsSaveTests
    {
        private static List<KineticsMethodData> StoredMethods(IEventAggregator events, DataEngineClient dataEngine)
        {
            List<KineticsMethodData> methods = null;
            events.GetEvent<PubSubEvent<IKineticsMethodQueryEvent>>().Subscribe(answer => methods = answer.Methods);
            dataEngine.QueryKineticsMethods();
            return methods;
        }

        [Fact]
        public void SaveStoresAuditsAndGoesBackThenAnEditReplacesTheMethod()
        {
            var setupView = new NavigationTarget();
            new UnityContainerExtension().Instance.RegisterInstance<object>(nameof(KineticsSetupView), setupView);
            var security = new SecurityService();
            GlobalSettings.SecurityService = security;
            var events = new EventAggregator();
            var dataEngine = new DataEngineClient(events);
            var editor = new KineticsEditViewModel(new RegionManager(), security, dataEngine, events, null, null, null, null, null)
            {
                ExistingMethodDic = new Dictionary<string, string>(),
                MethodName = "Rate A"
            };

            editor.SaveCommand.Execute();

            var stored = Assert.Single(StoredMethods(events, dataEngine));
            Assert.Equal("Rate A", stored.Method.MethodName);
            Assert.Equal(editor.MethodGroupDataId, stored.Method.MethodGroupDataId);
            Assert.Equal(AuditEventId.ModifyKineticsMethod, Assert.Single(security.AuditEvents).Id);
            Assert.Equal(editor.MethodGroupDataId.ToString(), Assert.Single(setupView.Arrivals)["methodID"]);

            editor.EditingExistingMethod = true;
            editor.MethodDescription = "changed";
            editor.SaveCommand.Execute();

            Assert.Equal("changed", Assert.Single(StoredMethods(events, dataEngine)).Method.MethodDescription);
            Assert.Equal(2, security.AuditEvents.Count);
        }
    }
}
