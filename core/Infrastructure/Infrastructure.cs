// The client's global settings, helpers, events and engine clients.
using System;
using System.Collections.Generic;
using System.Windows.Threading;
using CalraLio.Clients.Core.Interfaces.Security;
using DataStorage.SharedObjects_S;
using Pegasus.Common.Constants;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;

namespace Pegasus.Client.Core.Infrastructure
{
    public static class GlobalSettings
    {
        public static ISecurityService SecurityService { get; set; }

        public static bool HasNoSecurity { get; set; }

        public static bool UseCuvette { get; set; }
    }

    public static class Extensions
    {
        /// <summary>The dispatcher of the UI thread; the client sets it when it starts.</summary>
        public static Dispatcher UiDispatcher { get; set; }

        /// <summary>Runs the action on the UI thread, or at once where there is none.</summary>
        public static void RunOnUI(Action action)
        {
            if (UiDispatcher == null || UiDispatcher.CheckAccess())
            {
                action();
            }
            else
            {
                UiDispatcher.Invoke((Delegate)action);
            }
        }

        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                collection.Add(item);
            }
        }
    }
}

namespace Pegasus.Client.Core.Infrastructure.Events
{
    /// <summary>Published when the client shows another application's view.</summary>
    public class ApplicationChangeEvent : PubSubEvent<ApplicationViewName>
    {
    }
}

namespace Pegasus.Client.Core.Messaging
{
    /// <summary>The data engine; its answers arrive as events on the event aggregator.</summary>
    public interface IDataEngineClient
    {
        void QueryKineticsMethods();

        void AddOrUpdateKineticsMethod(KineticsMethodData methodData);

        void DeleteKineticsMethod(KineticsMethodData methodData);

        List<MeasurementTO> GetExperimentMeasurements(Guid experimentId);
    }

    /// <summary>The instrument; each measurement arrives as a PubSubEvent of MeasurementTO.</summary>
    public interface IMeasureEngineClient
    {
        void Measure(bool isBlank, KineticsMethodParametersInfo method);
    }

    public interface ISignatureEngineClient
    {
        void Sign(KineticsMethodData methodData, string user);

        /// <summary>Whether the method is signed and unchanged since it was signed.</summary>
        bool Verify(KineticsMethodData methodData);
    }

    public interface IInstrumentConfigClient
    {
    }
}

namespace Pegasus.Client.Core.Infrastructure.Services
{
    /// <summary>Asks for a file; null when the user cancels.</summary>
    public interface IFileDialogService
    {
        string ShowOpenFileDialog(string filter);

        string ShowSaveFileDialog(string filter);
    }

    public interface IDispatcherService
    {
    }

    public interface IInformationDialogService
    {
    }
}
