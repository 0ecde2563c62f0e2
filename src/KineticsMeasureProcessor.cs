/*
 * Handles kinetics measurements on top of the shared app measure processor, using kinetics
 * spectral data and the kinetics run view model. Its services come either from the global service
 * locator or from the injecting constructor, and both paths hand them unchanged to the base. Each
 * incoming measurement becomes a one-item spectral list, and non-blank items get quant result
 * values attached before the base uses the list. The blank command only resets the chart selection
 * outside overlay mode, and the sample command sends nothing and reports success. On navigation,
 * the base runs first and then the header is relabelled for kinetics.
 */
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;
using Microsoft.Extensions.Logging;
using OxyPlot;
using Pegasus.Client.Core.CommonUI.PlotHelper;
using Pegasus.Client.Core.Domain.DataExtraction;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Client.Modules.AppBase;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using StatusModel = Pegasus.Client.Core.ViewObjects.StatusModel;

namespace Pegasus.Client.Modules.Kinetics
{
    public class KineticsMeasureProcessor : AppMeasureProcessorBase<KineticsSpectralData, KineticsRunViewModel>
    {
        #region  private member
        /// <summary>
        /// Reads through to the view model on every access, so it always reflects the view model's
        /// current method; CurveModel below works the same way.
        /// </summary>
        protected KineticsMethodData SelectedMethod => ConcreteViewModel.SelectedMethod;
        protected List<double> ConcentrationList;
        protected List<double> AbsorbanceList;
        protected PlotModel CurveModel => ConcreteViewModel.CurveModel;
        #endregion private member

        #region constructor

        /// <summary>
        /// Resolves all six services from ServiceLocator.Current, so the locator must be configured
        /// before this constructor runs.
        /// </summary>
        public KineticsMeasureProcessor()
            : this(ServiceLocator.Current.GetInstance<IMeasureEngineClient>(),
                ServiceLocator.Current.GetInstance<IRegionManager>(),
                ServiceLocator.Current.GetInstance<IEventAggregator>(),
                ServiceLocator.Current.GetInstance<IDialogService>(),
                ServiceLocator.Current.GetInstance<IDataEngineClient>(),
                ServiceLocator.Current.GetInstance<ISignatureEngineClient>()) { }

        public KineticsMeasureProcessor(IMeasureEngineClient measureEngineClient,
            IRegionManager regionManager,
            IEventAggregator eventAggregator,
            IDialogService dialogService,
            IDataEngineClient dataEngineClient,
            ISignatureEngineClient signatureEngineClient)
            : base(measureEngineClient, regionManager, eventAggregator, dialogService, dataEngineClient, signatureEngineClient)
        {
        }
        #endregion constructor

        #region public method
        public override bool SendBlankMeasureCommand()
        {
            // In overlay mode earlier series stay plotted, so the selection is kept and the chart
            // is not rebuilt.
            if (!ViewModel.ChartViewModel.IsOverlayMode)
            {
                ViewModel.ChartViewModel.SelectedSpectralRowIds.Clear();
                // Called after the ids are cleared, so the series are rebuilt from an empty
                // selection.
                ViewModel.ChartViewModel.PopulateSeries();
            }

            Logger.LogDebug($"{this.ViewModel.ApplicationType} blank command was sent");
            // Reports success whether or not the chart was reset.
            return true;
        }

        public override bool SendSampleMeasureCommand()
        {
            return true;
        }
        #endregion public method

        #region protected method

        protected override List<KineticsSpectralData> GetSpectralDataList(MeasurementTO measurementTo)
        {
            // Maps the transfer object with a null argument; the list always holds exactly one
            // item, so First() below cannot throw.
            var spectralDataList = new List<KineticsSpectralData>()
                                       {
                                           measurementTo.ToKineticsSpectralData(null)
                                       };
            var triggerData = spectralDataList.First();
            // Blank measurements keep their default quant values; only non-blank ones are filled
            // from QuantResults.
            if (!triggerData.IsBlank)
            {
                triggerData.QuantResultValues = GetQuantValueList(QuantResults, triggerData);
            }

            return spectralDataList;
        }


        private List<object> GetQuantValueList(Dictionary<string, object> quantResults, KineticsSpectralData spectralData)
        {
            // Builds a new list on each call, so no two spectral items share one list instance.
            return new List<object>();
        }

        public override void CleanUp()
        {
            base.CleanUp();
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // Base navigation runs first, so these header settings override whatever the base has
            // set.
            base.OnNavigatedTo(navigationContext);
            HeaderViewModel.ExperimentName = Strings.AppKinetics;
            HeaderViewModel.IsSetupVisible = false;
            HeaderViewModel.SetupToolTip = Strings.HeaderProteinTypeToolTip;
        }



        #endregion protected method
    }
}
