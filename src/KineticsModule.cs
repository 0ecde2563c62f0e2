/*
 * Registers the kinetics views, dialogs, processors and shared services into the container the
 * host passes in; OnInitialized does nothing, so RegisterTypes is all the setup. Each view is
 * registered under its own type name with a factory and its view model type, so a navigation or
 * dialog request by that name builds the view and its view model.
 */
using Pegasus.Client.Core.CommonUI.Dialogs;
using Pegasus.Client.Core.Infrastructure.Services;
using Prism.Ioc;
using Prism.Modularity;

namespace Pegasus.Client.Modules.Kinetics
{
    /// <summary>
    /// The module that the client's shell loads: it registers the kinetics views for navigation,
    /// the processors, the dialogs and the core library's services.
    /// </summary>
    public class KineticsModule : IModule
    {
        public void RegisterTypes(IContainerRegistry containerRegistry)
        {
            containerRegistry.RegisterForNavigation<KineticsSetupViewModel>(nameof(KineticsSetupView), () => new KineticsSetupView());
            containerRegistry.RegisterForNavigation<KineticsEditViewModel>(nameof(KineticsEditView), () => new KineticsEditView());
            containerRegistry.RegisterForNavigation<KineticsRunViewModel>(nameof(KineticsRunView), () => new KineticsRunView());
            containerRegistry.Register<KineticsMeasureProcessor>();
            containerRegistry.Register<KineticsHistoryProcessor>();
            containerRegistry.RegisterDialog<MethodSaveAsDialogViewModel>(nameof(MethodSaveAsDialog), () => new MethodSaveAsDialog());
            containerRegistry.RegisterDialog<CleanAndSampleDialogViewModel>(nameof(CleanAndSampleDialog), () => new CleanAndSampleDialog());
            // These three are singletons, one instance shared by every consumer, while the
            // processors above get a new instance each time they are resolved.
            containerRegistry.RegisterSingleton<IFileDialogService, FileDialogService>();
            containerRegistry.RegisterSingleton<IDispatcherService, DispatcherService>();
            containerRegistry.RegisterSingleton<IInformationDialogService, InformationDialogService>();
        }

        public void OnInitialized(IContainerProvider containerProvider)
        {
        }
    }
}
