// Stand-in for the instrument configuration client; the module calls none of its members.
using Pegasus.Client.Core.Messaging;

namespace Stubs
{
    public class InstrumentConfigClient : IInstrumentConfigClient
    {
    }
}
