/*
 * Checks MethodValidation.ValidateKineticsMethod against wavelength limits for each measurement
 * range, monitored wavelengths, interval length, stages without intervals and the number of
 * intervals. Each test builds a method that passes through the Method helper and changes one
 * thing. It then checks the returned flag, and checks that the tooltip contains the matching
 * localized warning.
 */
using System.Collections.Generic;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Client.Modules.Kinetics;
using Xunit;

namespace Kinetics.Tests
{
    public class MethodValidationTests
    {
        /// <summary>
        /// Monitors only the start wavelength. When no stages are passed, it uses a single stage of
        /// one interval with IntervalTime 2, which passes validation. TimeUnits is left at its
        /// default.
        /// </summary>
        private static KineticsMethodParametersInfo Method(MeasurementRangeEnum range, double start, double end, params KineticsStage[] stages)
        {
            return new KineticsMethodParametersInfo
            {
                MethodName = "Rate",
                MeasurementRange = range,
                MeasurementStartWavelength = start,
                MeasurementEndWavelength = end,
                WavelengthsToMonitor = new List<double> { start },
                Stages = new List<KineticsStage>(stages.Length > 0 ? stages : new[] { new KineticsStage { IntervalTime = 2, NumberOfIntervals = 1 } })
            };
        }

        /// <summary>
        /// Asserts the validity flag and returns the tooltip for content checks; on a valid method
        /// the tooltip equals Strings.MethodValid.
        /// </summary>
        private static string Validate(KineticsMethodParametersInfo method, bool expectedValid)
        {
            Assert.Equal(expectedValid, MethodValidation.ValidateKineticsMethod(method, out var tooltip));
            return tooltip;
        }

        /// <summary>
        /// Each row gives a range's limits. For UV, for example, 190 to 350 passes, while a start
        /// of 189 or an end of 351 is refused.
        /// </summary>
        [Theory]
        [InlineData(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 190, 350)]
        [InlineData(MeasurementRangeEnum.MEASUREMENT_RANGE_VISIBLE, 350, 850)]
        [InlineData(MeasurementRangeEnum.MEASUREMENT_RANGE_UV_AND_VISIBLE, 190, 850)]
        [InlineData(MeasurementRangeEnum.MEASUREMENT_RANGE_CUSTOM, 190, 1100)]
        public void EachRangeKeepsItsStartAndEndLimits(MeasurementRangeEnum range, double min, double max)
        {
            Assert.Equal(Strings.MethodValid, Validate(Method(range, min, max), true));
            // Only one bound is pushed one unit past its limit while the other stays on its limit.
            // Contains is used, so other text may share the tooltip.
            Assert.Contains(Strings.MeasurementWaveRangeStartWaveWarning, Validate(Method(range, min - 1, max), false));
            Assert.Contains(Strings.MeasurementWaveRangeEndWaveWarning, Validate(Method(range, min, max + 1), false));
        }

        [Fact]
        public void MonitoredWavelengthOutsideTheRangeIsRefused()
        {
            var method = Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300);
            method.WavelengthsToMonitor = new List<double> { 250, 320 };
            // 250 lies inside 200 to 300 and 320 does not. The warning is formatted with the
            // offending wavelength.
            Assert.Contains(string.Format(Strings.WavelengthOutRange, 320), Validate(method, false));
        }

        [Fact]
        public void IntervalsAreAtLeastTwoSecondsInEitherUnit()
        {
            // An interval of 1.5 in the default unit is below the 2-second floor. The warning is
            // formatted with 1, the number of the failing stage.
            var seconds = Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300, new KineticsStage { IntervalTime = 1.5f, NumberOfIntervals = 3 });
            Assert.Contains(string.Format(Strings.KineticsStageIntervalValueMinimumWarning, 1), Validate(seconds, false));

            // 0.5 minutes is 30 seconds, so with the unit switched to minutes the same kind of
            // stage is accepted.
            var minutes = Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300, new KineticsStage { IntervalTime = 0.5f, NumberOfIntervals = 3 });
            minutes.TimeUnits = TimeUnitsEnum.TIME_UNITS_MINUTE;
            Validate(minutes, true);
        }

        [Fact]
        public void StageWithoutIntervalsIsRefused()
        {
            var method = Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300,
                new KineticsStage { IntervalTime = 2, NumberOfIntervals = 1 }, new KineticsStage { IntervalTime = 2, NumberOfIntervals = 0 });
            // The second stage has no intervals and the warning names stage 2, so stages are
            // counted from 1.
            Assert.Contains(string.Format(Strings.KineticsStageIntervalNumberNotDefinedWarning, 2), Validate(method, false));
        }

        [Fact]
        public void AtMostOneThousandMeasurements()
        {
            // One stage of 999 intervals passes and 1000 intervals is refused, so the limit lies
            // between these two counts.
            Validate(Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300, new KineticsStage { IntervalTime = 2, NumberOfIntervals = 999 }), true);
            var tooMany = Method(MeasurementRangeEnum.MEASUREMENT_RANGE_UV, 200, 300, new KineticsStage { IntervalTime = 2, NumberOfIntervals = 1000 });
            Assert.Contains(Strings.KineticsStageMeasurementNumberMaximumWarning, Validate(tooMany, false));
        }
    }
}
