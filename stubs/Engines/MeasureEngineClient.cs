// Stand-in for the instrument's measure engine: it answers each request at once with a
// MeasurementTO, published on the event aggregator, that holds a reading at each of the method's
// monitored wavelengths (zero for a blank).
using System;
using System.Linq;
using DataStorage.SharedObjects_S;
using Pegasus.Client.Core.Messaging;
using Pegasus.Common.Contracts.Instrument.TransferObjects;
using Prism.Events;

namespace Stubs
{
    public class MeasureEngineClient : IMeasureEngineClient
    {
        private readonly IEventAggregator _eventAggregator;
        private readonly Random _random = new Random();

        public MeasureEngineClient(IEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        public void Measure(bool isBlank, KineticsMethodParametersInfo method)
        {
            _eventAggregator.GetEvent<PubSubEvent<MeasurementTO>>().Publish(new MeasurementTO
            {
                IsBlank = isBlank,
                MethodParametersInfo = method,
                Wavelengths = method.WavelengthsToMonitor.ToList(),
                Readings = method.WavelengthsToMonitor.Select(w => isBlank ? 0 : _random.NextDouble()).ToList()
            });
        }
    }
}
