// Stand-in for the security and audit service: it answers with the access rights and boolean
// policies it is given, and keeps every audit event it is handed, in order.
using System;
using System.Collections.Generic;
using CalraLio.Clients.Core.Interfaces.Security;
using SecurityInterfaces;

namespace Stubs
{
    public class SecurityService : ISecurityService
    {
        public HashSet<string> AllowedAccessRights { get; } = new HashSet<string>();

        public HashSet<string> TruePolicies { get; } = new HashSet<string>();

        public List<(AuditEventId Id, AuditEventCategory Category, AuditEventSeverity Severity, List<string> Details, string Message, Guid AuditId, string ObjectName)> AuditEvents { get; }
            = new List<(AuditEventId, AuditEventCategory, AuditEventSeverity, List<string>, string, Guid, string)>();

        public bool IsAccessAllowed(string accessRight) => AllowedAccessRights.Contains(accessRight);

        public bool GetBooleanPolicyValue(string policyName) => TruePolicies.Contains(policyName);

        public void AddAuditEvent(AuditEventId eventId, AuditEventCategory category, AuditEventSeverity severity,
            List<string> details, string detailedMessage, Guid auditId, string objectName)
        {
            AuditEvents.Add((eventId, category, severity, details, detailedMessage, auditId, objectName));
        }
    }
}
