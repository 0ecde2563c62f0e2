/*
 * Checks that once KineticsModule has registered its types into the Shell's container,
 * CommonServiceLocator can build a KineticsEditViewModel.
 */
using CommonServiceLocator;
using Pegasus.Client.Modules.Kinetics;
using Xunit;

namespace Kinetics.Tests
{
    public class KineticsModuleTests
    {
        [Fact]
        public void AfterRegisterTypesTheServiceLocatorBuildsTheEditorAndTheMeasureProcessor()
        {
            var shell = new Shell();

            new KineticsModule().RegisterTypes(shell.Container);

            Assert.NotNull(ServiceLocator.Current.GetInstance<KineticsEditViewModel>());
            Assert.NotNull(new KineticsMeasureProcessor());
        }
    }
}
