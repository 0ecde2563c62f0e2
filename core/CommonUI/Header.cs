/*
 * Bindable state of the bar shown above an application screen: the sample and experiment names,
 * the setup button's visibility and tooltip, and a back command. The back command navigates
 * through the region manager and does nothing when that is null. The template editor's header
 * behaves the same way.
 */
using CalraLio.Clients.Core.Interfaces.Security;
using Pegasus.Client.Core.Infrastructure.Services;
using Pegasus.Client.Core.Messaging;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;

namespace Pegasus.Client.Core.CommonUI.Header
{
    /// <summary>The header above an application's screen.</summary>
    public class HeaderViewModel : BindableBase
    {
        private string _nextSampleName;
        private string _experimentName;
        private bool _isSetupVisible;
        private string _setupToolTip;
        /// <summary>
        /// Settable with notification, so a screen can swap in its own back behaviour.
        /// </summary>
        private DelegateCommand<string> _goBackCommand;

        public HeaderViewModel(IRegionManager regionManager, ISecurityService securityService, IEventAggregator eventAggregator,
            IFileDialogService fileDialogService, IDispatcherService dispatcherService, IInstrumentConfigClient instrumentConfigClient)
        {
            // Back navigates the content region to the view named by the command's parameter.
            GoBackCommand = new DelegateCommand<string>(viewName => regionManager?.RequestNavigate("ContentRegion", viewName, null));
        }

        public DelegateCommand<string> GoBackCommand
        {
            get => _goBackCommand;
            set => SetProperty(ref _goBackCommand, value);
        }

        /// <summary>
        /// Each of these properties raises change notification only when the new value differs.
        /// </summary>
        public string NextSampleName
        {
            get => _nextSampleName;
            set => SetProperty(ref _nextSampleName, value);
        }

        public string ExperimentName
        {
            get => _experimentName;
            set => SetProperty(ref _experimentName, value);
        }

        public bool IsSetupVisible
        {
            get => _isSetupVisible;
            set => SetProperty(ref _isSetupVisible, value);
        }

        public string SetupToolTip
        {
            get => _setupToolTip;
            set => SetProperty(ref _setupToolTip, value);
        }
    }

    /// <summary>The header of a method template's editor.</summary>
    public class HeaderTemplateViewModel : HeaderViewModel
    {
        /// <summary>
        /// Adds nothing to the base header; it only gives the template editor its own type.
        /// </summary>
        public HeaderTemplateViewModel(IRegionManager regionManager, ISecurityService securityService, IEventAggregator eventAggregator,
            IFileDialogService fileDialogService, IDispatcherService dispatcherService, IInstrumentConfigClient instrumentConfigClient)
            : base(regionManager, securityService, eventAggregator, fileDialogService, dispatcherService, instrumentConfigClient)
        {
        }
    }
}
