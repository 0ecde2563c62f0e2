/*
 * Holds the logic shared by run screens: rows in SpectralDataList, a chart that draws the selected
 * ones, and commands that ask the instrument to measure. On navigation it finds the processor
 * class by name, gives it this view model, and lets it fill the rows. On leaving it cleans up and
 * drops the processor, after which the commands do nothing. Subclasses supply ApplicationMajorType
 * and override the virtual hooks for popups and history data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonServiceLocator;
using DataStorage.SharedObjects_S;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;
using Pegasus.Client.Core.CommonUI.Header;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Pegasus.Client.Modules.AppBase
{
    /// <summary>
    /// View model of an application's run screen: it holds the result rows and, while the screen
    /// is shown, a processor that fills them, live (a "SelectedMethod") or from the history of a
    /// "LoadedExperiment".
    /// </summary>
    public abstract class ViewModelBase<T> : BindableBase, IConfirmNavigationRequest where T : KineticsSpectralData
    {
        private readonly IMeasureEngineClient _measureEngineClient;
        /// <summary>
        /// The method from the "SelectedMethod" parameter, passed with each measure request; null
        /// when none was given.
        /// </summary>
        private KineticsMethodParametersInfo _method;
        private string _applicationMajorType;
        private string _applicationType;
        /// <summary>
        /// Starts empty, so a selection refresh before anything is selected draws nothing instead
        /// of failing.
        /// </summary>
        private List<T> _selectedSpectralDataList = new List<T>();

        protected ViewModelBase(IMeasureEngineClient measureEngineClient, IRegionManager regionManager, IEventAggregator eventAggregator,
            IDialogService dialogService, IDataEngineClient dataEngineClient)
        {
            _measureEngineClient = measureEngineClient;
            DialogService = dialogService;
            HeaderViewModel = new HeaderViewModel(regionManager, GlobalSettings.SecurityService, eventAggregator, null, null, null);
            // The chart gets the collection itself, so it sees every row added later.
            ChartViewModel = new ChartViewModel(SpectralDataList);
            BlankCommand = new DelegateCommand(() => Measure(true));
            MeasureCommand = new DelegateCommand(() => Measure(false));
        }

        public string ApplicationMajorType
        {
            get => _applicationMajorType;
            set => SetProperty(ref _applicationMajorType, value);
        }

        public string ApplicationType
        {
            get => _applicationType;
            set => SetProperty(ref _applicationType, value);
        }

        public ObservableCollection<T> SpectralDataList { get; } = new ObservableCollection<T>();

        public List<T> SelectedSpectralDataList
        {
            get => _selectedSpectralDataList;
            set
            {
                // The chart is refreshed even when SetProperty finds the same list and skips the
                // change notification.
                SetProperty(ref _selectedSpectralDataList, value);
                UpdatePlotViewsOnSelectionChanged();
            }
        }

        public IDialogService DialogService { get; }

        public HeaderViewModel HeaderViewModel { get; }

        public AppProcessorBase<T> AppProcessor { get; private set; }

        public ILogger Logger { get; set; } = NullLogger.Instance;

        public ChartViewModel ChartViewModel { get; }

        public DelegateCommand BlankCommand { get; }

        public DelegateCommand MeasureCommand { get; }

        private void Measure(bool isBlank)
        {
            // A history processor does not implement IMeasureProcessor, so both commands do
            // nothing while a stored experiment is shown. Nothing is sent either when no processor
            // is set.
            if (AppProcessor is IMeasureProcessor processor &&
                (isBlank ? processor.SendBlankMeasureCommand() : processor.SendSampleMeasureCommand()))
            {
                _measureEngineClient.Measure(isBlank, _method);
            }
        }

        internal void AddMeasurement(MeasurementTO measurementTo, List<T> rows)
        {
            // The rows feed bound collections, so they are added on the UI thread, and the popup
            // hook runs after they are in place.
            Extensions.RunOnUI(() =>
            {
                SpectralDataList.AddRange(rows);
                DisplayPopupAfterMeasure(measurementTo, measurementTo.IsBlank);
            });
        }

        protected virtual void UpdatePlotViewsOnSelectionChanged()
        {
            // Cleared first, so rows deselected since the last call drop out of the chart.
            ChartViewModel.SelectedSpectralRowIds.Clear();
            ChartViewModel.SelectedSpectralRowIds.AddRange(SelectedSpectralDataList.Select(row => row.Id));
            ChartViewModel.PopulateSeries();
        }

        protected virtual void DisplayPopupAfterMeasure(MeasurementTO measurementTo, bool isAfterBlank)
        {
        }

        public virtual void UpdateExperimentWithHistoryData(List<MeasurementTO> measurementTos)
        {
        }

        protected virtual void ResetWhenExit()
        {
        }

        public virtual void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            // Always allows leaving; subclasses may override this to ask first.
            continuationCallback(true);
        }

        public bool IsNavigationTarget(NavigationContext navigationContext)
        {
            // Returning true lets the region reuse this instance instead of creating a new view
            // model on each navigation.
            return true;
        }

        /// <summary>
        /// Starts the processor of the application, "{ApplicationMajorType}MeasureProcessor" or
        /// "...HistoryProcessor" beside the view model: the measure processor makes its own
        /// services, the history processor is made by the container.
        /// </summary>
        public virtual void OnNavigatedTo(NavigationContext navigationContext)
        {
            navigationContext.Parameters.TryGetValue("SelectedMethod", out KineticsMethodData method);
            _method = method?.Method;
            // Only the key's presence matters here; the history processor reads the experiment
            // itself.
            var isHistory = navigationContext.Parameters.TryGetValue("LoadedExperiment", out Experiment _);
            // For a view model in namespace N with ApplicationMajorType "Kinetics", this looks up
            // "N.KineticsHistoryProcessor" or "N.KineticsMeasureProcessor" in the same assembly,
            // and it throws if that type is missing.
            var processorType = GetType().Assembly.GetType(
                $"{GetType().Namespace}.{ApplicationMajorType}{(isHistory ? "History" : "Measure")}Processor", true);
            // Activator needs a public parameterless constructor on the measure processor, while
            // the container builds the history processor along with its dependencies. The cast
            // throws if the class is not an AppProcessorBase of T.
            AppProcessor = (AppProcessorBase<T>)(isHistory
                ? ServiceLocator.Current.GetInstance(processorType)
                : Activator.CreateInstance(processorType));
            // Must come before the processor's OnNavigatedTo, which reads ViewModel.
            AppProcessor.ViewModel = this;
            AppProcessor.OnNavigatedTo(navigationContext);
        }

        public void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // The subclass reset runs while the processor is still attached; clearing the
            // processor afterwards also stops the measure commands.
            ResetWhenExit();
            AppProcessor?.CleanUp();
            AppProcessor = null;
        }
    }
}
