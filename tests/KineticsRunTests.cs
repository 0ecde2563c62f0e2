/*
 * Drives KineticsRunViewModel through the navigation, measure engine and dialog service of a
 * Shell. The constructor registers the view model itself under the KineticsRunView name, so the
 * region activates that instance when navigating by that name. A live run starts from a
 * SelectedMethod with three wavelengths; a history run starts from a LoadedExperiment whose
 * measurements are preloaded in the data engine. The checks cover a sample row and its dialog, a
 * blank clearing the chart selection, and the reset when navigating away.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Client.Modules.Kinetics;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Regions;
using Unity;
using Xunit;

namespace Kinetics.Tests
{
    public class KineticsRunTests
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so each test has its own Shell and view
        /// model.
        /// </summary>
        private readonly Shell _shell = new Shell();
        private readonly KineticsRunViewModel _run;

        private static readonly KineticsMethodParametersInfo Method = new KineticsMethodParametersInfo
        {
            MethodName = "Rate",
            WavelengthsToMonitor = new List<double> { 260, 280, 340 }
        };

        public KineticsRunTests()
        {
            _run = new KineticsRunViewModel(_shell.DataEngine, _shell.MeasureEngine, _shell.Regions, _shell.Events, null, _shell.Dialogs);
            // Region navigation resolves the target name as object through CommonServiceLocator,
            // which then yields this named instance.
            _shell.Container.Instance.RegisterInstance<object>(nameof(KineticsRunView), _run);
        }

        private void StartLiveRun()
        {
            _shell.Regions.RequestNavigate("ContentRegion", nameof(KineticsRunView),
                new NavigationParameters { { "SelectedMethod", new KineticsMethodData { Method = Method } } });
        }

        [Fact]
        public void BlankOutsideOverlayModeClearsTheChartSelection()
        {
            StartLiveRun();
            Assert.Equal(Strings.AppKinetics, _run.HeaderViewModel.ExperimentName);
            // The measure engine publishes its result synchronously on the aggregator, so the new
            // row exists when Execute returns.
            _run.MeasureCommand.Execute();
            _run.SelectedSpectralDataList = _run.SpectralDataList.ToList();
            Assert.Single(_run.ChartViewModel.PlotModel.Series);

            _run.BlankCommand.Execute();

            Assert.Empty(_run.ChartViewModel.SelectedSpectralRowIds);
            Assert.Empty(_run.ChartViewModel.PlotModel.Series);
            Assert.True(_run.SpectralDataList.Last().IsBlank);
        }

        [Fact]
        public void SampleMeasurementBecomesARowAndShowsTheDialog()
        {
            StartLiveRun();

            _run.MeasureCommand.Execute();

            var row = Assert.Single(_run.SpectralDataList);
            Assert.True(row.IsSample);
            Assert.Equal(Method.WavelengthsToMonitor, row.Wavelengths);
            // There is one reading for each monitored wavelength, so 260, 280 and 340 give three.
            Assert.Equal(3, row.Readings.Count);
            var dialog = Assert.Single(_shell.Dialogs.Shown);
            dialog.Parameters.TryGetValue("message", out string message);
            Assert.Equal(string.Format(Strings.CleanAndSampleCustomMsgStr, Strings.strSample), message);

            row.QuantResultValues = new List<object> { 0.5 };
            _run.SelectedSpectralDataList = new List<KineticsSpectralData> { row };
            Assert.Empty(_run.CurveModel.Annotations);
        }

        [Fact]
        public void HistoryGivesItsDynamicColumnsOnceAndLeavingResetsThem()
        {
            var experiment = new Experiment { ExperimentId = Guid.NewGuid(), ApplicationType = "Kinetics" };
            // One blank and two samples; all three are expected to become rows.
            _shell.DataEngine.ExperimentMeasurements[experiment.ExperimentId] = new List<MeasurementTO>
            {
                new MeasurementTO { IsBlank = true, MethodParametersInfo = Method },
                new MeasurementTO { MethodParametersInfo = Method },
                new MeasurementTO { MethodParametersInfo = Method }
            };

            _shell.Regions.RequestNavigate("ContentRegion", nameof(KineticsRunView), new NavigationParameters { { "LoadedExperiment", experiment } });

            Assert.Equal(3, _run.SpectralDataList.Count);
            Assert.Equal(new KineticsMethodData { Method = Method }.DynamicColumnNames, _run.DynamicColumnNames);

            // This is set to 1 first, so that the reset to 0 after leaving can be observed.
            _run.TabSelected = 1;
            _shell.Regions.RequestNavigate("ContentRegion", nameof(KineticsSetupView), null);

            Assert.Empty(_run.DynamicColumnNames);
            Assert.Equal(0, _run.TabSelected);
            Assert.Null(_run.AppProcessor);
        }
    }
}
