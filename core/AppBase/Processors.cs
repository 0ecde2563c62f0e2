/*
 * Connects a run screen's view model to its source of rows. The view model picks one processor,
 * sets its ViewModel, and then calls OnNavigatedTo. A measure processor then subscribes to live
 * measurements and adds each one's rows as it arrives, while a history processor loads a stored
 * experiment's measurements once. Both turn one measurement into rows through GetSpectralDataList,
 * and CleanUp undoes the measure processor's subscription when the screen is left.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Pegasus.Client.Core.CommonUI.Header;
using Pegasus.Client.Core.Domain.DataExtraction;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Pegasus.Client.Modules.AppBase
{
    /// <summary>
    /// Gates for the view model's blank and measure commands: the instrument is asked to measure
    /// only when the matching method returns true.
    /// </summary>
    public interface IMeasureProcessor
    {
        bool SendBlankMeasureCommand();

        bool SendSampleMeasureCommand();
    }

    /// <summary>Turns measurements into the result rows of its view model.</summary>
    public abstract class AppProcessorBase<T> where T : KineticsSpectralData
    {
        protected AppProcessorBase(IEventAggregator eventAggregator, IDataEngineClient dataEngineClient)
        {
            EventAggregator = eventAggregator;
            DataEngineClient = dataEngineClient;
        }

        protected IEventAggregator EventAggregator { get; }

        protected IDataEngineClient DataEngineClient { get; }

        /// <summary>
        /// The view model sets this before it calls OnNavigatedTo; until then, HeaderViewModel and
        /// the measurement handler would dereference null.
        /// </summary>
        public ViewModelBase<T> ViewModel { get; set; }

        public HeaderViewModel HeaderViewModel => ViewModel.HeaderViewModel;

        public ILogger Logger { get; set; } = NullLogger.Instance;

        protected virtual List<T> GetSpectralDataList(MeasurementTO measurementTo)
        {
            // The cast succeeds only when T is KineticsSpectralData itself, so processors with a
            // derived row type override this. Passing null keeps the measurement's own method
            // parameters.
            return new List<T> { (T)measurementTo.ToKineticsSpectralData(null) };
        }

        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
        }

        public virtual void CleanUp()
        {
        }
    }

    /// <summary>Adds the rows of each measurement that the instrument sends during a live run.</summary>
    public abstract class AppMeasureProcessorBase<T, TViewModel> : AppProcessorBase<T>, IMeasureProcessor
        where T : KineticsSpectralData where TViewModel : ViewModelBase<T>
    {
        protected AppMeasureProcessorBase(IMeasureEngineClient measureEngineClient, IRegionManager regionManager, IEventAggregator eventAggregator,
            IDialogService dialogService, IDataEngineClient dataEngineClient, ISignatureEngineClient signatureEngineClient)
            : base(eventAggregator, dataEngineClient)
        {
        }

        public TViewModel ConcreteViewModel => (TViewModel)ViewModel;

        public Dictionary<string, object> QuantResults { get; } = new Dictionary<string, object>();

        public virtual bool SendBlankMeasureCommand() => true;

        public virtual bool SendSampleMeasureCommand() => true;

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Prism runs the handler on the publisher's thread by default, which is why
            // AddMeasurement moves its work onto the UI thread.
            EventAggregator.GetEvent<PubSubEvent<MeasurementTO>>().Subscribe(OnMeasurement);
        }

        public override void CleanUp()
        {
            // Without this, the handler would keep adding rows to a screen that has already been
            // left.
            EventAggregator.GetEvent<PubSubEvent<MeasurementTO>>().Unsubscribe(OnMeasurement);
        }

        private void OnMeasurement(MeasurementTO measurementTo)
        {
            ViewModel.AddMeasurement(measurementTo, GetSpectralDataList(measurementTo));
        }
    }

    /// <summary>Fills the view model with the stored measurements of a "LoadedExperiment".</summary>
    public abstract class AppHistoryProcessorBase<T, TViewModel> : AppProcessorBase<T>
        where T : KineticsSpectralData where TViewModel : ViewModelBase<T>
    {
        protected AppHistoryProcessorBase(IMeasureEngineClient measureEngineClient, IRegionManager regionManager, IEventAggregator eventAggregator,
            IDialogService dialogService, IDataEngineClient dataEngineClient, ISignatureEngineClient signatureEngineClient)
            : base(eventAggregator, dataEngineClient)
        {
        }

        public T FirstSampleSpectralData { get; private set; }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // The view model picks a history processor only when "LoadedExperiment" is present, so
            // experiment is not expected to be null here.
            navigationContext.Parameters.TryGetValue("LoadedExperiment", out Experiment experiment);
            var measurements = DataEngineClient.GetExperimentMeasurements(experiment.ExperimentId);
            var rows = measurements.SelectMany(GetSpectralDataList).ToList();
            // Null when every row is a blank or when there are no rows.
            FirstSampleSpectralData = rows.FirstOrDefault(row => row.IsSample);
            Extensions.RunOnUI(() => ViewModel.SpectralDataList.AddRange(rows));
            // Runs after the rows are in place, so an override can read SpectralDataList.
            ViewModel.UpdateExperimentWithHistoryData(measurements);
        }
    }
}
