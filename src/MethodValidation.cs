/*
 * Turns kinetics method enums into localized display text and checks a method's parameters,
 * collecting every problem into one tooltip text. ValidateKineticsMethod appends one line per
 * problem and reports the method as valid exactly when nothing was appended, putting an invalid
 * heading in front of the collected lines otherwise. The wavelength limits it checks against
 * depend on the method's measurement range.
 */
using System.Collections.Generic;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.Resources.Localization;
using Pegasus.Common.Constants;

namespace Pegasus.Client.Modules.Kinetics
{
    public class MethodValidation
    {
        /// <summary>
        /// Any value other than UV, visible, or UV and visible, including custom, yields the custom
        /// range text.
        /// </summary>
        public static string GetKineticsMethodMeasurementRangeString(MeasurementRangeEnum measurementRange)
        {
            switch (measurementRange)
            {
                case MeasurementRangeEnum.MEASUREMENT_RANGE_UV:
                    return Strings.strUvRange;
                case MeasurementRangeEnum.MEASUREMENT_RANGE_VISIBLE:
                    return Strings.strVisibleRange;
                case MeasurementRangeEnum.MEASUREMENT_RANGE_UV_AND_VISIBLE:
                    return Strings.strUvVisRange;
                default:
                    return Strings.strCustomRange;
            }
        }

        /// <summary>
        /// Gets the TimeUnits string
        /// </summary>
        /// <returns>TimeUnits string</returns>
        internal static string GetKineticsMethodTimeUnitString(TimeUnitsEnum timeUnits)
        {
            // Values other than seconds and minutes also fall back to the seconds text.
            switch (timeUnits)
            {
                case TimeUnitsEnum.TIME_UNITS_SECOND:
                    return Strings.strTimeInSecond;

                case TimeUnitsEnum.TIME_UNITS_MINUTE:
                    return Strings.TimeInMinute;

                default:
                    return Strings.strTimeInSecond;
            }
        }
        /// <summary>
        /// Validates the kinetics method: the method name, the measurement start and end wavelengths
        /// against the limits of the selected measurement range, the wavelengths to monitor,
        /// the interval time and number of intervals of each stage, and the total number of measurements.
        /// </summary>
        /// <param name="methodInfo">The kinetics method to validate</param>
        /// <param name="methodValidTooltip">The validation result text</param>
        /// <returns>True if the method is valid</returns>
        internal static bool ValidateKineticsMethod(KineticsMethodParametersInfo methodInfo, out string methodValidTooltip)
        {
            // errFlag records only wavelength-range errors and gates the monitored-wavelength
            // check; validity comes from whether the tooltip ended up empty.
            bool errFlag = true;
            bool isValid = true;

            methodValidTooltip = "";

            // check kinetics method name
            if (string.IsNullOrEmpty(methodInfo.MethodName))
            {
                // Each problem becomes a new indented line starting with "  - ", so several
                // warnings can stack.
                methodValidTooltip = methodValidTooltip + "\r\n  - " + Strings.MethodNameEmptyWarning;
            }

            // The custom limits are the default and also apply to any range value the switch does
            // not list.
            var startWaveRangeMin = WavelengthConstants.CustomStartWavelength;
            var endWaveRangeMax = WavelengthConstants.CustomEndWavelength;

            switch (methodInfo.MeasurementRange)
            {
                case MeasurementRangeEnum.MEASUREMENT_RANGE_VISIBLE:
                    startWaveRangeMin = WavelengthConstants.VisStartWavelength;
                    endWaveRangeMax = WavelengthConstants.VisEndWavelength;
                    break;
                case MeasurementRangeEnum.MEASUREMENT_RANGE_UV:
                    startWaveRangeMin = WavelengthConstants.UvStartWavelength;
                    endWaveRangeMax = WavelengthConstants.UvEndWavelength;
                    break;
                case MeasurementRangeEnum.MEASUREMENT_RANGE_UV_AND_VISIBLE:
                    startWaveRangeMin = WavelengthConstants.UvvisStartWavelength;
                    endWaveRangeMax = WavelengthConstants.UvvisEndWavlength;
                    break;
                case MeasurementRangeEnum.MEASUREMENT_RANGE_CUSTOM:
                    startWaveRangeMin = WavelengthConstants.CustomStartWavelength;
                    endWaveRangeMax = WavelengthConstants.CustomEndWavelength;
                    break;
            }

            if (methodInfo.MeasurementStartWavelength < startWaveRangeMin)
            {
                methodValidTooltip = methodValidTooltip + "\r\n  - " + Strings.MeasurementWaveRangeStartWaveWarning;
                errFlag = false;
            }

            if (methodInfo.MeasurementEndWavelength > endWaveRangeMax)
            {
                methodValidTooltip = methodValidTooltip + "\r\n  - " + Strings.MeasurementWaveRangeEndWaveWarning;
                errFlag = false;
            }

            // Equal start and end values are rejected too, so the range must have a positive
            // width.
            if (methodInfo.MeasurementEndWavelength <= methodInfo.MeasurementStartWavelength)
            {
                methodValidTooltip = methodValidTooltip + "\r\n  - " + Strings.MeasurementWaveRangeWarning;
                errFlag = false;
            }

            // Wavelengths to monitor
            List<double> wavelengths = methodInfo.WavelengthsToMonitor;
            // Monitored wavelengths are checked only when all three range checks passed, and each
            // one outside the inclusive start-to-end span adds its own warning.
            if ((errFlag) && wavelengths is not null)
            {
                foreach (double wavelength in wavelengths)
                {
                    if (wavelength < methodInfo.MeasurementStartWavelength || wavelength > methodInfo.MeasurementEndWavelength)
                    {
                        methodValidTooltip = methodValidTooltip + "\r\n  - " + string.Format(Strings.WavelengthOutRange, wavelength);
                    }
                }
            }

            // check stage parameters
            var sum = 0;
            // Interval times are compared in seconds against this minimum of 2.
            var intervalTimeMin = 2f;//nominal Kinetics dark time. Kinetics test always scan dark to check dark stable.
            var numberOfMeasurementsMax = 1000;
            List<KineticsStage> stages = methodInfo.Stages;
            // rate converts minute intervals to seconds; for example, 0.02 minutes becomes 1.2
            // seconds, which is below the minimum, so that stage gets the minimum warning.
            var rate = methodInfo.TimeUnits == TimeUnitsEnum.TIME_UNITS_MINUTE ? 60 : 1;
            for (var stageIndex = 0; stageIndex < stages.Count; stageIndex++)
            {
                KineticsStage stage = stages[stageIndex];
                var displayIndex = stageIndex + 1;
                // check interval time
                if (stage.IntervalTime <= 0)
                {
                    // A non-positive interval gets only the not-defined warning and skips the
                    // minimum check.
                    methodValidTooltip = methodValidTooltip + "\r\n  - " + string.Format(Strings.KineticsStageIntervalValueNotDefinedWarning, displayIndex);
                }
                else if (stage.IntervalTime * rate < intervalTimeMin)
                {
                    methodValidTooltip = methodValidTooltip + "\r\n  - " + string.Format(Strings.KineticsStageIntervalValueMinimumWarning, displayIndex);
                }

                if (stage.NumberOfIntervals <= 0)
                {
                    methodValidTooltip = methodValidTooltip + "\r\n  - " + string.Format(Strings.KineticsStageIntervalNumberNotDefinedWarning, displayIndex);
                }
                else
                {
                    // Only positive interval counts add to the total.
                    sum += stage.NumberOfIntervals;
                }
            }

            // The number of stages is added to the interval total; for example, stages of 500 and
            // 499 intervals give 999 + 2 = 1001, which is over the limit of 1000.
            if (sum + stages.Count > numberOfMeasurementsMax)
            {
                methodValidTooltip = methodValidTooltip + "\r\n  - " + Strings.KineticsStageMeasurementNumberMaximumWarning;
            }

            // Any appended warning makes the method invalid, including an empty name or an
            // out-of-range monitored wavelength that leaves errFlag unchanged.
            if (!string.IsNullOrEmpty(methodValidTooltip))
            {
                methodValidTooltip = Strings.MethodInvalid + methodValidTooltip;
                isValid = false;
            }
            else
            {
                methodValidTooltip = Strings.MethodValid;
            }

            return isValid;
        }
    }
}
