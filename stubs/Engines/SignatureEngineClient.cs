// Stand-in for the signature engine server: it keeps each method's signature (the method as it
// was signed, the user, the time) and checks that the method is unchanged since then.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Pegasus.Client.Core.Messaging;
using Pegasus.Common.Contracts.DataEngine;

namespace Stubs
{
    public class SignatureEngineClient : ISignatureEngineClient
    {
        private readonly Dictionary<Guid, (string SignedContent, string User, DateTime Time)> _signatures
            = new Dictionary<Guid, (string, string, DateTime)>();

        public void Sign(KineticsMethodData methodData, string user)
        {
            _signatures[methodData.Method.MethodGroupDataId] = (Content(methodData), user, DateTime.Now);
        }

        public bool Verify(KineticsMethodData methodData)
        {
            return _signatures.TryGetValue(methodData.Method.MethodGroupDataId, out var signature) && signature.SignedContent == Content(methodData);
        }

        private static string Content(KineticsMethodData methodData)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(KineticsMethodData)).Serialize(writer, methodData);
            return writer.ToString();
        }
    }
}
