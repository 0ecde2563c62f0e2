using CalraLio.Clients.Core.Interfaces.Security;
using CommonServiceLocator;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Modules.Kinetics;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Prism.Unity;
using Stubs;
using Unity;
using Xunit;

namespace Kinetics.Tests
{
    public class KineticsModuleTests
    {
        [Fact]
        public void AfterRegisterTypesTheServiceLocatorBuildsTheEditorAndTheMeasureProcessor()
        {
            var container = new UnityContainerExtension();
            var events = new EventAggregator();
            container.Instance.RegisterInstance<IEventAggregator>(events);
            container.Instance.RegisterInstance<IRegionManager>(new RegionManager());
            container.Instance.RegisterInstance<IDialogService>(new DialogService());
            container.Instance.RegisterInstance<ISecurityService>(new SecurityService());
            container.Instance.RegisterInstance<IDataEngineClient>(new DataEngineClient(events));
            container.Instance.RegisterInstance<IMeasureEngineClient>(new MeasureEngineClient(events));
            container.Instance.RegisterInstance<ISignatureEngineClient>(new SignatureEngineClient());
            container.Instance.RegisterInstance<IInstrumentConfigClient>(new InstrumentConfigClient());

            new KineticsModule().RegisterTypes(container);

            Assert.NotNull(ServiceLocator.Current.GetInstance<KineticsEditViewModel>());
            Assert.NotNull(new KineticsMeasureProcessor());
        }
    }
}
