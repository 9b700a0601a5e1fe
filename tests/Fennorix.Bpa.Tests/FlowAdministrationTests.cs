using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Fennorix.Application.Bpa.BusinessLayer;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Steps.Configuration;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Client.SecurityServices;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client.Session;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Session;
using Xunit;

namespace Fennorix.Bpa.Tests
{
    /// <summary>
    /// The BPA, logged on to the in-process host, lists the flows of a template version that
    /// waits on a user task, and holds and resumes one of them from its threads window.
    /// </summary>
    [Collection("Host")]
    public partial class FlowAdministrationTests : IDisposable
    {
        /// <summary>
        /// The same fixed tenant id that the API tests use.
        /// </summary>
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
        /// <summary>
        /// Fresh version and role ids for each test instance, so each test works on its own
        /// template version.
        /// </summary>
        private readonly Guid versionId = Guid.NewGuid();
        private readonly Guid responder = Guid.NewGuid();
        private readonly BpaActions actions = new BpaActions();

        public FlowAdministrationTests()
        {
            SessionActions.LogOn("BPA", new ServerInfo
            {
                ServerName = ConfigurationManager.AppSettings["backEndServer"],
                Port = ConfigurationManager.AppSettings["backEndPort"],
                UserName = "administrator",
                Password = "Fennorix.2026"
            });
            SaveVersion();
        }

        public void Dispose()
        {
            SessionActions.LogOffUser();
        }

        /// <summary>
        /// A start, a user task Review for the role Responder, an end.
        /// </summary>
        private void SaveVersion()
        {
            using (var context = new DataAccessContext())
            {
                var template = new Template(new Fennorix.BusinessLayer.Packages.Package(NewPackageRequest.RootPackageId), Guid.NewGuid()) { Name = "Bpa" };
                template.Roles.Add(new TemplateRole(responder) { Name = "Responder" });
                DataAdapterFactory.Instance.GetTemplateDataAdapter(TenantId).UpdateAll(template, context);
                var version = new TemplateVersion(template.Id, versionId, "Bpa");
                // With Any, a single "OK" response is enough for the task to continue.
                var task = new UserTaskConfiguration { ContinueBehavior = MultiResponseContinueBehavior.Any };
                task.FinalResponses.Add("OK");
                var steps = new[] { Step("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration(), context),
                    Step("Review", typeof(Fennorix.Bpmn.RunTime.Activities.UserTask), task, context),
                    Step("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration(), context) };
                // Only the Review step is addressed to the Responder role.
                steps[1].AddresseeRoles.Add(responder);
                version.Steps.AddRange(steps);
                // Joins each step to the next one: three steps give two connections, Start to
                // Review and Review to End.
                for (int i = 1; i < steps.Length; i++)
                    version.Connections.Add(new TemplateStepConnection { FromTemplateStepId = steps[i - 1].Id, ToTemplateStepId = steps[i].Id });
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(TenantId).UpdateAll(version, context);
            }
        }

        /// <summary>
        /// The step class is looked up by "FullName, AssemblyName" of the runtime type. The Guid
        /// cast throws if no class row matches.
        /// </summary>
        private static TemplateStep Step(string name, Type runTime, object configuration, DataAccessContext context)
        {
            return new TemplateStep
            {
                Id = Guid.NewGuid(),
                Name = name,
                TemplateStepClassId = (Guid)DataAccessHelper.ExecuteScalar("SELECT id FROM template_step_class WHERE runtime_type_name = @name", context,
                    DataAccessHelper.CreateParameter(context, "name", runTime.FullName + ", " + runTime.Assembly.GetName().Name)),
                Configuration = SerializationUtility.ObjectToXmlString(configuration)
            };
        }

        private Guid Start()
        {
            var message = new FlowMessage { VersionId = versionId, FlowName = "Bpa" };
            var role = new RoleMessageBase { RoleId = responder };
            // The logged-on user is the only member of Responder, so each flow waits on Review for
            // that user.
            role.Members.Add(new SimpleSecurityMemberMessage { Id = ToolSession.Session.UserId });
            message.Roles.Add(role);
            return ToolSession.Dispatcher.ExecuteSync<FlowResponse>("StartFlow", message).FlowId;
        }

        private List<Guid> Listed(SortableListBase list)
        {
            // Only the first page of 50 flows is read. The tests expect their own flows to appear
            // there.
            return list.GetFlows(actions, PageRange.ForPage(1, 50)).Select(flow => flow.Id).ToList();
        }

        /// <summary>
        /// The method is non-public, so it is called by reflection with the first row selected, as
        /// a click would select it. A rename makes GetMethod return null.
        /// </summary>
        private static void Perform(FlowThreadsForm form, ThreadOperationType operation)
        {
            ((ListView)form.Controls["ThreadsListView"]).Items[0].Selected = true;
            typeof(FlowThreadsForm).GetMethod("PerformOperationOnThreads", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { operation });
        }

        [Fact]
        public void BpaListsTwoStartedFlowsAndHoldsAndResumesOneFromItsThreads()
        {
            Guid first = Start(), second = Start();
            // Intersect is used because flows from other tests in the shared database can be
            // listed as well.
            Assert.Equal(2, Listed(new ActiveFlowListSettings()).Intersect(new[] { first, second }).Count());

            List<FlowThreadMessage> threads = actions.GetFlowThreads(new FlowRequest(first));
            Assert.Equal("Review", threads.Single().CurrentStep.FlowStepName);
            Assert.Equal(ThreadStatus.Waiting, threads.Single().ThreadStatus);
            using (var form = new FlowThreadsForm(actions, TenantId, first, threads))
            {
                form.Show();
                // While held, the flow leaves the active list and shows up in the inactive list.
                Perform(form, ThreadOperationType.Hold);
                Assert.Equal(ThreadStatus.OnHold, actions.GetFlowThreads(new FlowRequest(first)).Single().ThreadStatus);
                Assert.DoesNotContain(first, Listed(new ActiveFlowListSettings()));
                Assert.Contains(second, Listed(new ActiveFlowListSettings()));
                Assert.Contains(first, Listed(new InactiveFlowListSettings()));

                // Retry on the held thread puts it back to Waiting and returns the flow to the
                // active list.
                Perform(form, ThreadOperationType.Retry);
            }
            Assert.Equal(ThreadStatus.Waiting, actions.GetFlowThreads(new FlowRequest(first)).Single().ThreadStatus);
            Assert.Contains(first, Listed(new ActiveFlowListSettings()));
            Assert.DoesNotContain(first, Listed(new InactiveFlowListSettings()));
        }
    }

    /// <summary>
    /// All classes in the "Host" collection share one RunningHost instance and run one at a time.
    /// </summary>
    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<RunningHost>
    {
    }
}
