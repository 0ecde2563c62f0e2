// Stand-in for the data engine server behind IDataEngineClient: it keeps the kinetics methods in
// memory by MethodGroupDataId, and the measurements of each experiment, and answers through
// Prism's event aggregator as the view models subscribe to it.
using System;
using System.Collections.Generic;
using System.Linq;
using Pegasus.Client.Core.Messaging;
using Pegasus.Common.Contracts.DataEngine;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;

namespace Stubs
{
    public class DataEngineClient : IDataEngineClient
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly List<KineticsMethodData> _methods = new List<KineticsMethodData>();

        public DataEngineClient(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        /// <summary>The stored measurements of each experiment, by its id.</summary>
        public Dictionary<Guid, List<MeasurementTO>> ExperimentMeasurements { get; } = new Dictionary<Guid, List<MeasurementTO>>();

        public void QueryKineticsMethods()
        {
            _eventAggregator.GetEvent<PubSubEvent<IKineticsMethodQueryEvent>>().Publish(new QueryAnswer { Methods = _methods.ToList() });
        }

        public void AddOrUpdateKineticsMethod(KineticsMethodData methodData)
        {
            var groupId = methodData.Method.MethodGroupDataId;
            var index = _methods.FindIndex(m => m.Method.MethodGroupDataId == groupId);
            if (index < 0)
            {
                _methods.Add(methodData);
            }
            else
            {
                _methods[index] = methodData;
            }
            _eventAggregator.GetEvent<PubSubEvent<IAddOrUpdateKineticsMethodEvent>>().Publish(new UpdateAnswer { IsSucceeded = true, MethodId = groupId });
        }

        public void DeleteKineticsMethod(KineticsMethodData methodData)
        {
            _methods.RemoveAll(m => m.Method.MethodGroupDataId == methodData.Method.MethodGroupDataId);
            QueryKineticsMethods();
        }

        public List<MeasurementTO> GetExperimentMeasurements(Guid experimentId)
        {
            return ExperimentMeasurements.TryGetValue(experimentId, out var measurements) ? measurements : new List<MeasurementTO>();
        }

        private class QueryAnswer : IKineticsMethodQueryEvent
        {
            public List<KineticsMethodData> Methods { get; set; }
        }

        private class UpdateAnswer : IAddOrUpdateKineticsMethodEvent
        {
            public bool IsSucceeded { get; set; }

            public Guid MethodId { get; set; }
        }
    }
}
