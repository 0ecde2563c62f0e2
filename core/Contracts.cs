// The method, measurement and security types shared by the client and its engines.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using DataStorage.SharedObjects;
using DataStorage.SharedObjects_S;
using SecurityInterfaces;

namespace DataStorage.SharedObjects
{
    /// <summary>In the order of the editor's range indexes 0 to 3.</summary>
    public enum MeasurementRangeEnum
    {
        /// <summary>
        /// Each member's ordinal equals the editor's range index, so reordering the members would
        /// change which range an index selects.
        /// </summary>
        MEASUREMENT_RANGE_UV,
        MEASUREMENT_RANGE_VISIBLE,
        MEASUREMENT_RANGE_UV_AND_VISIBLE,
        MEASUREMENT_RANGE_CUSTOM
    }
}

namespace DataStorage.SharedObjects_S
{
    /// <summary>In the order of the editor's time unit indexes.</summary>
    public enum TimeUnitsEnum
    {
        /// <summary>
        /// Ordinals match the editor's time unit indexes, as with the range enum.
        /// </summary>
        TIME_UNITS_SECOND,
        TIME_UNITS_MINUTE
    }

    public class KineticsStage
    {
        public float IntervalTime { get; set; }

        public int NumberOfIntervals { get; set; }
    }

    public class KineticsMethodParametersInfo
    {
        public bool IsValid { get; set; }

        public Guid MethodGroupDataId { get; set; }

        public string MethodName { get; set; }

        public string MethodDescription { get; set; }

        public MeasurementRangeEnum MeasurementRange { get; set; }

        public double MeasurementStartWavelength { get; set; }

        public double MeasurementEndWavelength { get; set; }

        public TimeUnitsEnum TimeUnits { get; set; }

        /// <summary>
        /// Both lists start empty, so new method parameters never hold null here unless a caller
        /// sets it.
        /// </summary>
        public List<double> WavelengthsToMonitor { get; set; } = new List<double>();

        public List<KineticsStage> Stages { get; set; } = new List<KineticsStage>();
    }
}

namespace Pegasus.Common.Constants
{
    /// <summary>Wavelength limits, in nm, of each measurement range.</summary>
    public static class WavelengthConstants
    {
        /// <summary>
        /// UV and visible meet at 350 nm. The combined range spans both, 190 to 850, and the custom
        /// range allows the widest span, 190 to 1100.
        /// </summary>
        public const double UvStartWavelength = 190.0;
        public const double UvEndWavelength = 350.0;
        public const double VisStartWavelength = 350.0;
        public const double VisEndWavelength = 850.0;
        public const double UvvisStartWavelength = 190.0;
        public const double UvvisEndWavlength = 850.0;
        public const double CustomStartWavelength = 190.0;
        public const double CustomEndWavelength = 1100.0;
    }

    public enum ApplicationViewName
    {
        KineticsView
    }
}

namespace Pegasus.Common.Utilities
{
    public static class FilePathSanitizer
    {
        /// <summary>Removes the characters that a file name may not hold.</summary>
        public static string RemoveIllegalCharFromFileName(string fileName)
        {
            // Keeps each character that is not in the platform's invalid file name set. On
            // Windows, "a:b?.txt" becomes "ab.txt", an empty name stays empty, and a null name
            // throws.
            return new string(fileName.Where(c => !Path.GetInvalidFileNameChars().Contains(c)).ToArray());
        }
    }
}

namespace Pegasus.Common.Contracts.DataEngine
{
    public class KineticsMethodData
    {
        /// <summary>
        /// The parameters a measurement request carries; ViewModelBase takes them from
        /// "SelectedMethod".
        /// </summary>
        public KineticsMethodParametersInfo Method { get; set; }

        public DateTime CreationDate { get; set; }

        public string Author { get; set; }

        /// <summary>
        /// Starts empty, so tags can be added without a null check.
        /// </summary>
        public List<string> Tags { get; set; } = new List<string>();

        /// <summary>The result grid's extra columns: one a monitored wavelength.</summary>
        [XmlIgnore]
        public IEnumerable<string> DynamicColumnNames =>
            Method.WavelengthsToMonitor.Select(w => w.ToString(CultureInfo.CurrentCulture) + " nm");
    }

    public interface IKineticsMethodQueryEvent
    {
        List<KineticsMethodData> Methods { get; }
    }

    public interface IAddOrUpdateKineticsMethodEvent
    {
        bool IsSucceeded { get; }

        Guid MethodId { get; }
    }
}

namespace Pegasus.Common.Contracts.Instrument.TransferObjects
{
    /// <summary>One measurement of the instrument: a reading at each monitored wavelength.</summary>
    public class MeasurementTO
    {
        /// <summary>
        /// A new Guid for each instance; it becomes the Id of the measurement's result rows, which
        /// the chart's selection matches on.
        /// </summary>
        public Guid MeasurementId { get; set; } = Guid.NewGuid();

        public bool IsBlank { get; set; }

        public string SampleName { get; set; }

        public KineticsMethodParametersInfo MethodParametersInfo { get; set; }

        /// <summary>
        /// Wavelengths and Readings pair up by index, and a row built from this measurement shares
        /// both lists.
        /// </summary>
        public List<double> Wavelengths { get; set; } = new List<double>();

        public List<double> Readings { get; set; } = new List<double>();
    }
}

namespace SecurityInterfaces
{
    /// <summary>
    /// Event ids handed to ISecurityService.AddAuditEvent together with a category and a severity.
    /// </summary>
    public enum AuditEventId
    {
        ModifyKineticsMethod,
        EDIT_KINETICS_METHOD
    }

    public enum AuditEventCategory
    {
        Success,
        UPDATED_SYSTEM_SETTINGS
    }

    public enum AuditEventSeverity
    {
        NORMAL
    }
}

namespace CalraLio.Clients.Core.Interfaces.Security
{
    /// <summary>
    /// Access checks, policy lookups and audit logging; ViewModelBase hands
    /// GlobalSettings.SecurityService, of this type, to each header.
    /// </summary>
    public interface ISecurityService
    {
        bool IsAccessAllowed(string accessRight);

        bool GetBooleanPolicyValue(string policyName);

        void AddAuditEvent(AuditEventId eventId, AuditEventCategory category, AuditEventSeverity severity,
            List<string> details, string detailedMessage, Guid auditId, string objectName);
    }
}
