/*
 * Builds the object graph the kinetics module resolves. One event aggregator, region manager,
 * dialog recorder and security service are created and registered in a Unity container. The data
 * and measure engine clients are built over the same aggregator, so their answers reach
 * subscribers a test attaches. A named registration puts a NavigationTarget where navigation to
 * the setup view lands, and it records each arrival's parameters. DialogRecorder likewise records
 * dialog requests instead of showing them.
 */
using System;
using System.Collections.Generic;
using CalraLio.Clients.Core.Interfaces.Security;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Modules.Kinetics;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Prism.Unity;
using Stubs;
using Unity;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kinetics.Tests
{
    /// <summary>The container as the shell fills it, with the engines' stand-ins.</summary>
    public class Shell
    {
        public Shell()
        {
            // Property initializers run before the constructor body, so Events already exists when
            // it is handed to the engine clients.
            DataEngine = new DataEngineClient(Events);
            MeasureEngine = new MeasureEngineClient(Events);
            // This setting is static, so the most recently built Shell wins. The assembly
            // attribute above disables parallel tests so two tests cannot overwrite it mid-run.
            GlobalSettings.SecurityService = Security;
            var container = Container.Instance;
            container.RegisterInstance<IEventAggregator>(Events);
            container.RegisterInstance<IRegionManager>(Regions);
            container.RegisterInstance<IDialogService>(Dialogs);
            container.RegisterInstance<ISecurityService>(Security);
            container.RegisterInstance<IDataEngineClient>(DataEngine);
            container.RegisterInstance<IMeasureEngineClient>(MeasureEngine);
            container.RegisterInstance<ISignatureEngineClient>(new SignatureEngineClient());
            container.RegisterInstance<IInstrumentConfigClient>(new InstrumentConfigClient());
            // Prism region navigation resolves a view as object under its name, so navigating to
            // KineticsSetupView returns this recorder.
            container.RegisterInstance<object>(nameof(KineticsSetupView), SetupView);
        }

        public UnityContainerExtension Container { get; } = new UnityContainerExtension();

        public EventAggregator Events { get; } = new EventAggregator();

        public RegionManager Regions { get; } = new RegionManager();

        public DialogRecorder Dialogs { get; } = new DialogRecorder();

        public SecurityService Security { get; } = new SecurityService();

        public DataEngineClient DataEngine { get; }

        public MeasureEngineClient MeasureEngine { get; }

        /// <summary>Stands where the setup view is.</summary>
        public NavigationTarget SetupView { get; } = new NavigationTarget();
    }

    /// <summary>Keeps what navigation hands it.</summary>
    public class NavigationTarget : INavigationAware
    {
        /// <summary>
        /// One entry per OnNavigatedTo, in arrival order.
        /// </summary>
        public List<NavigationParameters> Arrivals { get; } = new List<NavigationParameters>();

        /// <summary>
        /// Returning true lets the region reuse this same instance for every navigation request.
        /// </summary>
        public bool IsNavigationTarget(NavigationContext navigationContext) => true;

        public void OnNavigatedTo(NavigationContext navigationContext) => Arrivals.Add(navigationContext.Parameters);

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
        }
    }

    /// <summary>
    /// Callbacks are never invoked, so code waiting on a dialog result gets no answer.
    /// </summary>
    public class DialogRecorder : IDialogService
    {
        public List<(string Name, DialogParameters Parameters)> Shown { get; } = new List<(string, DialogParameters)>();

        public void Show(string name, DialogParameters parameters, Action<IDialogResult> callback) => Shown.Add((name, parameters));

        public void ShowDialog(string name, DialogParameters parameters, Action<IDialogResult> callback) => Shown.Add((name, parameters));
    }
}
