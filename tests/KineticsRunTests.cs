using System;
using System.Collections.Generic;
using System.Linq;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.Messaging;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Client.Modules.Kinetics;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;
using Prism.Regions;
using Prism.Services.Dialogs;
using Prism.Unity;
using Stubs;
using Unity;
using Xunit;

namespace Kinetics.Tests
{
    public class DialogRecorder : IDialogService
    {
        public List<(string Name, DialogParameters Parameters)> Shown { get; } = new List<(string, DialogParameters)>();

        public void Show(string name, DialogParameters parameters, Action<IDialogResult> callback) => Shown.Add((name, parameters));

        public void ShowDialog(string name, DialogParameters parameters, Action<IDialogResult> callback) => Shown.Add((name, parameters));
    }

    public class KineticsRunTests
    {
        private readonly RegionManager _regions = new RegionManager();
        private readonly DialogRecorder _dialogs = new DialogRecorder();
        private readonly DataEngineClient _dataEngine;
        private readonly KineticsRunViewModel _run;

        private static readonly KineticsMethodParametersInfo Method = new KineticsMethodParametersInfo
        {
            MethodName = "Rate",
            WavelengthsToMonitor = new List<double> { 260, 280, 340 }
        };

        public KineticsRunTests()
        {
            var container = new UnityContainerExtension().Instance;
            var events = new EventAggregator();
            _dataEngine = new DataEngineClient(events);
            var measureEngine = new MeasureEngineClient(events);
            container.RegisterInstance<IEventAggregator>(events);
            container.RegisterInstance<IRegionManager>(_regions);
            container.RegisterInstance<IDialogService>(_dialogs);
            container.RegisterInstance<IDataEngineClient>(_dataEngine);
            container.RegisterInstance<IMeasureEngineClient>(measureEngine);
            container.RegisterInstance<ISignatureEngineClient>(new SignatureEngineClient());
            _run = new KineticsRunViewModel(_dataEngine, measureEngine, _regions, events, null, _dialogs);
            container.RegisterInstance<object>(nameof(KineticsRunView), _run);
            container.RegisterInstance<object>(nameof(KineticsSetupView), new NavigationTarget());
        }

        private void StartLiveRun()
        {
            _regions.RequestNavigate("ContentRegion", nameof(KineticsRunView),
                new NavigationParameters { { "SelectedMethod", new KineticsMethodData { Method = Method } } });
        }

        [Fact]
        public void BlankOutsideOverlayModeClearsTheChartSelection()
        {
            StartLiveRun();
            Assert.Equal(Strings.AppKinetics, _run.HeaderViewModel.ExperimentName);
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
            Assert.Equal(3, row.Readings.Count);
            var dialog = Assert.Single(_dialogs.Shown);
            dialog.Parameters.TryGetValue("message", out string message);
            Assert.Equal(string.Format(Strings.CleanAndSampleCustomMsgStr, Strings.strSample), message);
        }

        [Fact]
        public void HistoryGivesItsDynamicColumnsOnceAndLeavingResetsThem()
        {
            var experiment = new Experiment { ExperimentId = Guid.NewGuid(), ApplicationType = "Kinetics" };
            _dataEngine.ExperimentMeasurements[experiment.ExperimentId] = new List<MeasurementTO>
            {
                new MeasurementTO { IsBlank = true, MethodParametersInfo = Method },
                new MeasurementTO { MethodParametersInfo = Method },
                new MeasurementTO { MethodParametersInfo = Method }
            };

            _regions.RequestNavigate("ContentRegion", nameof(KineticsRunView), new NavigationParameters { { "LoadedExperiment", experiment } });

            Assert.Equal(3, _run.SpectralDataList.Count);
            Assert.Equal(new KineticsMethodData { Method = Method }.DynamicColumnNames, _run.DynamicColumnNames);

            _run.TabSelected = 1;
            _regions.RequestNavigate("ContentRegion", nameof(KineticsSetupView), null);

            Assert.Empty(_run.DynamicColumnNames);
            Assert.Equal(0, _run.TabSelected);
            Assert.Null(_run.AppProcessor);
        }
    }
}
