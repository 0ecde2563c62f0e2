/*
 * Kinetics history processor that takes all its behavior from AppHistoryProcessorBase, typed for
 * kinetics spectral data and its view model; the constructor only passes its services through to
 * the base.
 */
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Client.Modules.AppBase;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Pegasus.Client.Modules.Kinetics
{
    public class KineticsHistoryProcessor : AppHistoryProcessorBase<KineticsSpectralData, ViewModelBase<KineticsSpectralData>>
    {
        public KineticsHistoryProcessor(IMeasureEngineClient measureEngineClient, IRegionManager regionManager,
            IEventAggregator eventAggregator, IDialogService dialogService, IDataEngineClient dataEngineClient, ISignatureEngineClient signatureEngineClient)
            : base(measureEngineClient, regionManager, eventAggregator, dialogService, dataEngineClient, signatureEngineClient)
        {
        }
    }
}
