/*
 * Builds a WPF application that hosts the kinetics module on its own. Main registers the event
 * aggregator, region manager, dialog service, a security service granting only
 * ManageKineticsMethods, and the engine clients as instances in one Unity container. It then has
 * KineticsModule register its views and services into that same container. A ContentControl in the
 * window shows whichever view the ContentRegion activates, and navigating to KineticsSetupView
 * puts the first view there before the dispatcher loop starts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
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

namespace KineticsHost
{
    /// <summary>
    /// Does the shell's part: the container with the engines' stand-ins, the global settings, a
    /// window with the "ContentRegion", the module, and navigation to the method list.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            // Creating the extension points CommonServiceLocator at it, and navigation and dialogs
            // resolve their views through that locator, so this must come before any navigation.
            var containerExtension = new UnityContainerExtension();
            var container = containerExtension.Instance;
            var events = new EventAggregator();
            var regionManager = new RegionManager();
            var security = new SecurityService { AllowedAccessRights = { "ManageKineticsMethods" } };
            container.RegisterInstance<IEventAggregator>(events);
            container.RegisterInstance<IRegionManager>(regionManager);
            container.RegisterInstance<IDialogService>(new DialogService());
            container.RegisterInstance<ISecurityService>(security);
            container.RegisterInstance<IDataEngineClient>(new DataEngineClient(events));
            container.RegisterInstance<IMeasureEngineClient>(new MeasureEngineClient(events));
            container.RegisterInstance<ISignatureEngineClient>(new SignatureEngineClient());
            container.RegisterInstance<IInstrumentConfigClient>(new InstrumentConfigClient());
            GlobalSettings.SecurityService = security;
            Extensions.UiDispatcher = application.Dispatcher;

            var module = new KineticsModule();
            module.RegisterTypes(containerExtension);
            module.OnInitialized(containerExtension);

            var content = new ContentControl();
            ((Region)regionManager.Regions["ContentRegion"]).Activated += view => content.Content = view;
            var window = new Window { Title = "Kinetics", Content = content, Width = 900, Height = 700 };
            application.MainWindow = window;
            window.Show();
            regionManager.RequestNavigate("ContentRegion", nameof(KineticsSetupView), null);
            application.Run(window);
        }
    }
}
