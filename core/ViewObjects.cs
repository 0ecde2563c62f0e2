// The run screen's result rows and the experiments they belong to.
using System;
using System.Collections.Generic;
using Prism.Mvvm;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.ViewObjects;
using Pegasus.Common.Contracts.Instrument.TransferObjects;

namespace Pegasus.Client.Core.ViewObjects
{
    /// <summary>
    /// One result row, built from one measurement; the run screen lists these rows and the chart
    /// draws them by Id.
    /// </summary>
    public class KineticsSpectralData
    {
        /// <summary>
        /// Taken from the measurement's Id, which the chart uses to find the selected rows.
        /// </summary>
        public Guid Id { get; set; }

        public bool IsBlank { get; set; }

        /// <summary>
        /// Derived from IsBlank, so a row is always exactly one of blank or sample.
        /// </summary>
        public bool IsSample => !IsBlank;

        /// <summary>
        /// When a row is built by ToKineticsSpectralData, these lists are the measurement's own,
        /// not copies.
        /// </summary>
        public List<double> Wavelengths { get; set; }

        public List<double> Readings { get; set; }

        public List<object> QuantResultValues { get; set; } = new List<object>();

        public KineticsMethodParametersInfo MethodParametersInfo { get; set; }
    }

    /// <summary>The editor's copy of a method's stage.</summary>
    public class KineticsStageObservable : BindableBase
    {
        private float _intervalTime;
        private int _numberOfIntervals;

        public KineticsStageObservable()
        {
        }

        /// <summary>
        /// Copies straight into the fields, so no change notification fires during construction.
        /// </summary>
        public KineticsStageObservable(KineticsStage stage)
        {
            _intervalTime = stage.IntervalTime;
            _numberOfIntervals = stage.NumberOfIntervals;
        }

        public float IntervalTime
        {
            get => _intervalTime;
            set => SetProperty(ref _intervalTime, value);
        }

        public int NumberOfIntervals
        {
            get => _numberOfIntervals;
            set => SetProperty(ref _numberOfIntervals, value);
        }

        /// <summary>
        /// Builds a new stage from the current values, leaving this editor copy independent of it.
        /// </summary>
        public KineticsStage ToKineticsStage()
        {
            return new KineticsStage { IntervalTime = IntervalTime, NumberOfIntervals = NumberOfIntervals };
        }
    }

    /// <summary>One of the editor's monitored wavelength slots.</summary>
    public class KineticsWavelengthToMonitor : BindableBase
    {
        /// <summary>
        /// Has one placeholder, so string.Format(ItemNameFormat, 2) gives "Wavelength 2".
        /// </summary>
        public const string ItemNameFormat = "Wavelength {0}";

        private double _wavelength;

        public string ItemName { get; set; }

        public double Wavelength
        {
            get => _wavelength;
            set => SetProperty(ref _wavelength, value);
        }
    }

    public class StatusModel
    {
    }

    public class Experiment
    {
        /// <summary>
        /// The key the history processor uses to fetch the experiment's measurements.
        /// </summary>
        public Guid ExperimentId { get; set; }

        public string ApplicationType { get; set; }

        public string ApplicationSubType { get; set; }
    }
}

namespace Pegasus.Client.Core.Domain.DataExtraction
{
    public static class MeasurementExtensions
    {
        /// <summary>One result row of a measurement; a null method keeps the measurement's own.</summary>
        public static KineticsSpectralData ToKineticsSpectralData(this MeasurementTO measurementTo, KineticsMethodParametersInfo methodParametersInfo)
        {
            // A null methodParametersInfo falls back to the measurement's own parameters;
            // otherwise the given parameters override them.
            return new KineticsSpectralData
            {
                Id = measurementTo.MeasurementId,
                IsBlank = measurementTo.IsBlank,
                Wavelengths = measurementTo.Wavelengths,
                Readings = measurementTo.Readings,
                MethodParametersInfo = methodParametersInfo ?? measurementTo.MethodParametersInfo
            };
        }
    }
}
