/*
 * Drives the kinetics editor through a first save and then an edit, and checks what the data
 * engine holds, the audit trail and where navigation went afterwards. Stored methods are read back
 * by sending the data engine a query and catching its answer on the event aggregator.
 */
using System.Collections.Generic;
using Pegasus.Client.Modules.Kinetics;
using Pegasus.Common.Contracts.DataEngine;
using Prism.Events;
using SecurityInterfaces;
using Stubs;
using Xunit;

namespace Kinetics.Tests
{
    public class KineticsSaveTests
    {
        private static List<KineticsMethodData> StoredMethods(IEventAggregator events, DataEngineClient dataEngine)
        {
            List<KineticsMethodData> methods = null;
            // The subscription is made before the query so the answer is caught; methods stays
            // null if nothing is published before the return, and Assert.Single then fails.
            events.GetEvent<PubSubEvent<IKineticsMethodQueryEvent>>().Subscribe(answer => methods = answer.Methods);
            dataEngine.QueryKineticsMethods();
            return methods;
        }

        [Fact]
        public void SaveStoresAuditsAndGoesBackThenAnEditReplacesTheMethod()
        {
            var shell = new Shell();
            var (security, events, dataEngine) = (shell.Security, shell.Events, shell.DataEngine);
            // The five trailing dependencies are null, so the save path exercised here cannot
            // touch them.
            var editor = new KineticsEditViewModel(shell.Regions, security, dataEngine, events, null, null, null, null, null)
            {
                ExistingMethodDic = new Dictionary<string, string>(),
                MethodName = "Rate A"
            };

            editor.SaveCommand.Execute();

            var stored = Assert.Single(StoredMethods(events, dataEngine));
            Assert.Equal("Rate A", stored.Method.MethodName);
            Assert.Equal(editor.MethodGroupDataId, stored.Method.MethodGroupDataId);
            Assert.Equal(AuditEventId.ModifyKineticsMethod, Assert.Single(security.AuditEvents).Id);
            // The setup view was reached exactly once, carrying the new method's group id as the
            // methodID parameter.
            Assert.Equal(editor.MethodGroupDataId.ToString(), Assert.Single(shell.SetupView.Arrivals)["methodID"]);

            // With this flag set, the next save replaces the stored method: afterwards there is
            // still one method, now with the new description, and a second audit event.
            editor.EditingExistingMethod = true;
            editor.MethodDescription = "changed";
            editor.SaveCommand.Execute();

            Assert.Equal("changed", Assert.Single(StoredMethods(events, dataEngine)).Method.MethodDescription);
            Assert.Equal(2, security.AuditEvents.Count);
        }
    }
}
