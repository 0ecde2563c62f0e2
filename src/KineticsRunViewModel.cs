/*
 * View model for the kinetics run screen, holding the selected method, the dynamic result column
 * names, the curve plot model and the selected tab. When the selection changes, it redraws the
 * measurement guides on the curve from each selected sample's first two quant values. Navigation
 * reads the method and loaded experiment parameters before calling the base, and the experiment
 * sub-type decides whether the curve view is shown. Loading history adds column names taken from
 * the first sample's method, and leaving the screen clears the columns, the tab and, when it was
 * shown, the curve.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.Extensions.Logging;
using OxyPlot;
using Pegasus.Client.Core.CommonUI.Dialogs;
using Pegasus.Client.Core.CommonUI.PlotHelper;
using Pegasus.Client.Core.Infrastructure;
using Pegasus.Client.Core.Infrastructure.Services;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Client.Modules.AppBase;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Commands;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;

namespace Pegasus.Client.Modules.Kinetics
{
    public class KineticsRunViewModel : ViewModelBase<KineticsSpectralData>
    {
        #region private member
        private KineticsMethodData _selectedMethod;
        private ObservableCollection<string> _dynamicColumnNames;
        private bool _showCurvePlotView;
        private int _tabSelected;
        #endregion private member

        #region public member

        public PlotModel CurveModel { get; set; }

        #endregion

        #region constructor
        public KineticsRunViewModel(IDataEngineClient dataEngineClient,
            IMeasureEngineClient measureEngineClient,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IInformationDialogService informationDialogService,
            IDialogService dialogService) : base(measureEngineClient, regionManager, eventAggregator, dialogService, dataEngineClient)
        {
            // This default can be replaced in OnNavigatedTo by the application type of a loaded
            // experiment.
            ApplicationMajorType = "Kinetics";
            CurveModel = ChartObjectFactory.CreateKineticsCurvePlotModel();
        }

        #endregion constructor

        #region public property


        // ReStandardCommand

        public DelegateCommand ReStandardCommand
        {
            get; set;
        }

        public KineticsMethodData SelectedMethod
        {
            get { return _selectedMethod; }
            set { SetProperty(ref _selectedMethod, value); }
        }

        public ObservableCollection<string> DynamicColumnNames
        {
            // Created on first read, so callers never see null; if null is assigned, the next read
            // creates a fresh empty collection.
            get { return _dynamicColumnNames ?? (_dynamicColumnNames = new ObservableCollection<string>()); }
            set { SetProperty(ref _dynamicColumnNames, value); }
        }

        public bool ShowCurvePlotView
        {
            get { return _showCurvePlotView; }
            set { SetProperty(ref _showCurvePlotView, value); }
        }

        public int TabSelected
        {
            get { return _tabSelected; }
            set { SetProperty(ref _tabSelected, value); }
        }
        #endregion property

        #region protected method

        /// <summary>
        /// Selection Changed
        /// </summary>
        protected override void UpdatePlotViewsOnSelectionChanged()
        {
            base.UpdatePlotViewsOnSelectionChanged();

            // Annotations are cleared first, so only guides for the current selection remain.
            CurveModel.Annotations.Clear();

            if (SelectedSpectralDataList.Any(i => i.IsSample))
            {
                foreach (var selectedData in SelectedSpectralDataList.Where(x => x.IsSample).ToList())
                {
                    List<object> resultValueList = selectedData.QuantResultValues;
                    // Only index 0 is type-checked; index 1 is also read, so a guide needs both.
                    if (resultValueList.Count > 1 && resultValueList[0] is double)
                    {
                        // Index 0 is a double, so its string parses back. A failed parse leaves 0,
                        // which passes the MinValue check below, so that coordinate is drawn at 0.
                        // For example, values [2.5, 0.31] produce a guide at concentration 2.5 and
                        // absorbance 0.31.
                        double.TryParse(resultValueList[0].ToString(), out double concVal);
                        double.TryParse(resultValueList[1].ToString(), out double absVal);
                        // Only a value equal to double.MinValue is excluded here.
                        if (concVal > double.MinValue && absVal > double.MinValue)
                        {
                            CurveModel.AddMeasurementPointGuides(concVal, absVal);
                        }
                    }
                }
            }

            // Passing true makes OxyPlot update its data, so the annotation changes become
            // visible.
            CurveModel.InvalidatePlot(true);
        }


        /// <summary>
        /// Clear Curve
        /// </summary>
        private void ClearCurve()
        {
            // Removes the series and titles, then ResetAllAxes drops any user zoom or pan so the
            // next curve starts from default ranges.
            CurveModel.Series.Clear();
            CurveModel.Title = string.Empty;
            // Axis titles are cleared only when at least two axes exist, which keeps the index 1
            // access in range.
            if (CurveModel.Axes.Count > 1)
            {
                CurveModel.Axes[0].Title = string.Empty;
                CurveModel.Axes[1].Title = string.Empty;
            }

            CurveModel.ResetAllAxes();
            CurveModel.InvalidatePlot(true);
        }

        private void SetupCurve()
        {
        }

        protected override void DisplayPopupAfterMeasure(MeasurementTO measurementTo, bool isAfterBlank)
        {
            // The format string takes the sample name in its placeholder, and the cuvette setting
            // picks which message text is used.
            string msg = Strings.CleanAndSampleCustomMsgStr;
            if (GlobalSettings.UseCuvette)
            {
                msg = Strings.CleanAndSampleCustomMsgStrForCuvette;
            }

            string sampleName = this.HeaderViewModel.NextSampleName;
            // A null or empty next sample name falls back to the generic sample label.
            sampleName = string.IsNullOrEmpty(sampleName) ? Strings.strSample : sampleName;
            DialogService.ShowCleanAndSampleDialogAsync(Strings.PrepareInstrumentTitleStr, string.Format(msg, sampleName));
        }


        public override void UpdateExperimentWithHistoryData(List<MeasurementTO> measurementTos)
        {
            // History is applied only when the app processor is a KineticsHistoryProcessor;
            // otherwise an error is logged and the columns are left as they are.
            var historyProcessor = AppProcessor as KineticsHistoryProcessor;
            if (historyProcessor == null)
            {
                Logger.LogError("Can not convert app processor to customs history processor.");
                return;
            }
            if (historyProcessor.FirstSampleSpectralData == null)
            {
                return;
            }

            var methodData = new KineticsMethodData
            {
                Method = historyProcessor.FirstSampleSpectralData.MethodParametersInfo
            };

            // DynamicColumnNames is an ObservableCollection bound to the view, so it is changed on
            // the UI thread. AddRange appends to any names already present; ResetWhenExit is what
            // clears them.
            Extensions.RunOnUI(() =>
            {
                DynamicColumnNames.AddRange(methodData.DynamicColumnNames);
            });
        }

        protected override void ResetWhenExit()
        {
            DynamicColumnNames.Clear();
            TabSelected = 0;

            // The curve is cleared and hidden only if it was shown, and TabSelected returns to the
            // first tab in either case.
            if (!ShowCurvePlotView) return;
            ClearCurve();
            ShowCurvePlotView = false;
        }

        public override void ConfirmNavigationRequest(NavigationContext navigationContext, System.Action<bool> continuationCallback)
        {
            // Always allows navigation away, without asking the user.
            continuationCallback(true);
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            navigationContext.Parameters.TryGetValue("SelectedMethod", out object method);
            // If a method parameter is present but is not a KineticsMethodData, or has no Method,
            // the error is logged and the method returns before base.OnNavigatedTo runs.
            if (method != null)
            {
                SelectedMethod = method as KineticsMethodData;
                if (SelectedMethod?.Method == null)
                {
                    Logger.LogError("The selected method does not contains any info");
                    return;
                }
            }

            navigationContext.Parameters.TryGetValue("LoadedExperiment", out Experiment experiment);
            if (experiment != null)
            {
                ApplicationMajorType = experiment.ApplicationType;
                ApplicationType = experiment.ApplicationSubType;
                // Only this sub-type turns on the curve view. Nothing here sets it back to false;
                // that happens in ResetWhenExit.
                if (experiment.ApplicationSubType == "CustomMethodWithStandards")
                {
                    ShowCurvePlotView = true;
                }
            }

            // Runs after the application types are taken from the experiment, so the base sees the
            // loaded values.
            base.OnNavigatedTo(navigationContext);

            if (ShowCurvePlotView)
            {
                SetupCurve();
            }
        }
        #endregion protected method
    }
}
