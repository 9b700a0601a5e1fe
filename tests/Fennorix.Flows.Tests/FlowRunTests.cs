using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Templates;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Evaluation;
using Fennorix.Steps.Configuration.Formula;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// Starts the back-end host service in this process, as its console start does, against the
    /// database that db/postgresql/create.sh makes.
    /// </summary>
    public sealed class RunningHost : IDisposable
    {
        private readonly HostService service = new HostService();

        public RunningHost()
        {
            // OnStart and OnStop are non-public instance methods, so they are called through
            // reflection. The empty string array stands for no command-line arguments.
            Run("OnStart", new object[] { new string[0] });
        }

        private void Run(string handler, object[] arguments)
        {
            typeof(HostService).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
        }

        public void Dispose()
        {
            // OnStop takes no parameters, so null is passed as its argument list.
            Run("OnStop", null);
        }
    }

    /// <summary>
    /// A template version of: start, a user task for the role Responder, an exclusive gateway on
    /// Amount > 100 (to a formula Result = Amount + 1, else by default to Result = Amount - 1),
    /// and an end.
    /// </summary>
    public class TemplateVersionBuilder
    {
        public readonly Guid TemplateId = Guid.NewGuid();
        public readonly Guid VersionId = Guid.NewGuid();
        public readonly Guid Amount = Guid.NewGuid();
        public readonly Guid Result = Guid.NewGuid();
        public readonly Guid Responder = Guid.NewGuid();
        /// <summary>
        /// Each step tuple holds its id, its runtime type as "FullName, AssemblyName", its
        /// configuration and its name.
        /// </summary>
        private readonly List<Tuple<Guid, string, object, string>> steps = new List<Tuple<Guid, string, object, string>>();
        /// <summary>
        /// Each connection tuple holds the from step, the to step and whether the connection is the
        /// default.
        /// </summary>
        private readonly List<Tuple<Guid, Guid, bool>> connections = new List<Tuple<Guid, Guid, bool>>();
        /// <summary>
        /// Each addressee tuple holds a step id and the role that step is addressed to.
        /// </summary>
        private readonly List<Tuple<Guid, Guid>> addressees = new List<Tuple<Guid, Guid>>();

        public Guid AddStep(string name, Type stepClass, StepConfigBase configuration)
        {
            var id = Guid.NewGuid();
            // This string must equal a template_step_class.runtime_type_name row, because Save
            // looks up the step's class id by it.
            steps.Add(Tuple.Create(id, stepClass.FullName + ", " + stepClass.Assembly.GetName().Name, (object)configuration, name));
            return id;
        }

        public void Connect(Guid from, Guid to, bool isDefault = false)
        {
            connections.Add(Tuple.Create(from, to, isDefault));
        }

        /// <summary>
        /// The user task's mail subject is the given one; its continue behaviour the default, as a step the designer saves.
        /// </summary>
        public static TemplateVersionBuilder Standard(out Guid userTask, string subject = null)
        {
            var builder = new TemplateVersionBuilder();
            var start = builder.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            // A missing subject is saved as an empty string.
            var task = new UserTaskConfiguration { Subject = subject ?? string.Empty };
            task.FinalResponses.Add("OK");
            userTask = builder.AddStep("Review", typeof(Fennorix.Bpmn.RunTime.Activities.UserTask), task);
            builder.addressees.Add(Tuple.Create(userTask, builder.Responder));
            var high = builder.AddStep("High", typeof(Fennorix.Bpmn.RunTime.Activities.FormulaTask), builder.Formula(FormulaOperator.Add));
            var low = builder.AddStep("Low", typeof(Fennorix.Bpmn.RunTime.Activities.FormulaTask), builder.Formula(FormulaOperator.Subtract));
            // If no condition holds, the gateway leaves by its default connection, the one to Low.
            // For example, Amount 40 gives Result 39.
            var gateway = new ExclusiveGatewayConfiguration { Behavior = GatewayBehavior.Diverging, DivergenceConfiguration = new GatewayDivergenceConfiguration { DefaultConnector = "Bottom" } };
            gateway.DivergenceConfiguration.EvaluationConditions.Add(new GatewayConditionConfiguration
            {
                NextStep = high,
                Query = new ComparisonEvaluation
                {
                    FirstItemType = EvaluationItemType.ApplicationData, FirstItem = builder.Amount.ToString(),
                    Operator = EvaluationOperator.Greater,
                    SecondItemType = EvaluationItemType.Value, SecondItem = "100"
                }
            });
            var decide = builder.AddStep("Decide", typeof(Fennorix.Bpmn.RunTime.Gateways.ExclusiveGateway), gateway);
            var end = builder.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            builder.Connect(start, userTask);
            builder.Connect(userTask, decide);
            builder.Connect(decide, high);
            builder.Connect(decide, low, true);
            builder.Connect(high, end);
            builder.Connect(low, end);
            return builder;
        }

        public static TemplateVersionBuilder Parallel(out Guid userTask)
        {
            var builder = new TemplateVersionBuilder();
            var start = builder.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var fork = builder.AddStep("Fork", typeof(Fennorix.Bpmn.RunTime.Gateways.ParallelGateway), new ParallelGatewayConfiguration { Behavior = GatewayBehavior.Diverging });
            var formula = builder.AddStep("Compute", typeof(Fennorix.Bpmn.RunTime.Activities.FormulaTask), builder.Formula(FormulaOperator.Add));
            // The user task here continues on any response.
            var task = new UserTaskConfiguration { ContinueBehavior = MultiResponseContinueBehavior.Any };
            task.FinalResponses.Add("OK");
            userTask = builder.AddStep("Review", typeof(Fennorix.Bpmn.RunTime.Activities.UserTask), task);
            builder.addressees.Add(Tuple.Create(userTask, builder.Responder));
            // WaitAll makes the join go on only after both the formula branch and the task branch
            // arrive.
            var join = builder.AddStep("Join", typeof(Fennorix.Bpmn.RunTime.Gateways.ParallelGateway), new ParallelGatewayConfiguration
            {
                Behavior = GatewayBehavior.Converging,
                ConvergenceConfiguration = new GatewayConvergenceConfiguration { ConvergenceType = JoinContinueBehaviour.WaitAll }
            });
            var end = builder.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            builder.Connect(start, fork);
            builder.Connect(fork, formula);
            builder.Connect(fork, userTask);
            builder.Connect(formula, join);
            builder.Connect(userTask, join);
            builder.Connect(join, end);
            return builder;
        }

        public static TemplateVersionBuilder Mail()
        {
            var builder = new TemplateVersionBuilder();
            var start = builder.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var mail = builder.AddStep("Notify", typeof(Fennorix.Bpmn.RunTime.Activities.MailTask), new MailTaskConfiguration
            {
                To = "reviewer@localhost",
                Subject = "Flow {{FlowName}}",
                Body = "Amount {{Amount}}",
                UseSystemConfiguration = true
            });
            var end = builder.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            builder.Connect(start, mail);
            builder.Connect(mail, end);
            return builder;
        }

        /// <summary>
        /// Start, a call activity that starts a flow of the child version and waits for it, its
        /// Amount handed on and its Result taken back, end; the child is Standard's High formula.
        /// </summary>
        public static TemplateVersionBuilder Call(out TemplateVersionBuilder child)
        {
            child = new TemplateVersionBuilder();
            var childStart = child.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var formula = child.AddStep("High", typeof(Fennorix.Bpmn.RunTime.Activities.FormulaTask), child.Formula(FormulaOperator.Add));
            var childEnd = child.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            child.Connect(childStart, formula);
            child.Connect(formula, childEnd);
            var builder = new TemplateVersionBuilder();
            // With UseProductionVersion false, the call starts the child's own VersionId.
            var call = new CallActivityConfiguration { TemplateVersionId = child.VersionId, UseProductionVersion = false, WaitForCompletion = true };
            // The mappings pair the parent's and child's data by their ids. An Amount of 10 in the
            // parent comes back as a Result of 11.
            call.DataMappings.Add(new ItemMapping { SourceId = builder.Amount, TargetId = child.Amount });
            call.DataMappings.Add(new ItemMapping { SourceId = builder.Result, TargetId = child.Result });
            var start = builder.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var step = builder.AddStep("Call", typeof(Fennorix.Bpmn.RunTime.Activities.CallActivity), call);
            var end = builder.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            builder.Connect(start, step);
            builder.Connect(step, end);
            return builder;
        }

        /// <summary>
        /// Start, a C# script task with the given code, end.
        /// </summary>
        public static TemplateVersionBuilder Script(string code)
        {
            var builder = new TemplateVersionBuilder();
            var start = builder.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var script = builder.AddStep("Double", typeof(Fennorix.Bpmn.RunTime.Activities.ScriptTask), new ScriptTaskConfiguration { Code = code, Language = ScriptingLanguage.CSharp });
            var end = builder.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            builder.Connect(start, script);
            builder.Connect(script, end);
            return builder;
        }

        private FormulaTaskConfiguration Formula(FormulaOperator formulaOperator)
        {
            var formula = new FormulaTaskConfiguration();
            // The operation is Result = Amount op 1, so 150 gives 151 with Add and 40 gives 39
            // with Subtract.
            formula.Operations.Add(new Operation
            {
                ReturnValue = Result,
                Operator = formulaOperator,
                FirstOperand = new Operand { ItemType = FormulaItemType.Field, ItemId = Amount },
                SecondOperand = new Operand { ItemType = FormulaItemType.Constant, ItemValue = "1" }
            });
            return formula;
        }

        /// <summary>
        /// Stores the template (its data Amount and Result, its role Responder) under the root
        /// package and the version's graph through the packages area's adapters, as a check-in does.
        /// </summary>
        public void Save()
        {
            // This is the same tenant as the tests' TenantId, the one the pipeline variables
            // carry.
            var tenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
            using (var context = new DataAccessContext())
            {
                // The production version is set to this version, so a start request naming only
                // the template gets this version.
                var template = new Template(new Package(NewPackageRequest.RootPackageId), TemplateId) { Name = "Review", ProductionVersionId = VersionId };
                var number = new DataDomain(Guid.NewGuid()) { Name = "Number", DataTypeName = "System.Decimal", DomainType = "TextBox" };
                template.DataDomains.Add(number);
                template.Data.Add(new TemplateData(Amount) { Name = "Amount", DomainId = number.Id });
                template.Data.Add(new TemplateData(Result) { Name = "Result", DomainId = number.Id });
                template.Roles.Add(new TemplateRole(Responder) { Name = "Responder" });
                DataAdapterFactory.Instance.GetTemplateDataAdapter(tenantId).UpdateAll(template, context);

                var version = new TemplateVersion(template.Id, VersionId, "Review");
                foreach (var step in steps)
                {
                    var templateStep = new TemplateStep
                    {
                        Id = step.Item1,
                        Name = step.Item4,
                        TemplateStepClassId = (Guid)DataAccessHelper.ExecuteScalar("SELECT id FROM template_step_class WHERE runtime_type_name = @name", context,
                            DataAccessHelper.CreateParameter(context, "name", step.Item2)),
                        Configuration = SerializationUtility.ObjectToXmlString(step.Item3)
                    };
                    templateStep.AddresseeRoles.AddRange(addressees.Where(a => a.Item1 == step.Item1).Select(a => a.Item2));
                    version.Steps.Add(templateStep);
                }
                foreach (var connection in connections)
                    version.Connections.Add(new TemplateStepConnection { FromTemplateStepId = connection.Item1, ToTemplateStepId = connection.Item2, IsDefault = connection.Item3 });
                // EngineFailureTests calls Save a second time on the same builder, with the same
                // ids, to put deleted steps back.
                DataAdapterFactory.Instance.GetTemplateVersionDataAdapter(tenantId).UpdateAll(version, context);
            }
        }
    }

    [CollectionDefinition("Host")]
    public class HostCollection : ICollectionFixture<RunningHost>
    {
    }

    [Collection("Host")]
    public class FlowRunTests
    {
        /// <summary>
        /// Every Run acts as this user, and Start makes this user the Responder unless another is
        /// given.
        /// </summary>
        internal static readonly Guid AdministratorId = new Guid("8f1c2d3e-0000-4000-8000-000000000002");
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        /// <summary>
        /// Runs an operation as the pipeline does: with its own action id and the user's session
        /// variables.
        /// </summary>
        internal static T Run<T>(Func<Guid, T> operation)
        {
            // Each operation gets a fresh action id. Its variables are keyed by that id and
            // released in finally even when the operation throws.
            Guid actionId = Guid.NewGuid();
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = AdministratorId.ToString();
            variables["TenantId"] = TenantId.ToString();
            try
            {
                return operation(actionId);
            }
            finally
            {
                BusinessActionPipelineVariables.Release(actionId);
            }
        }

        internal static FlowResponse Start(TemplateVersionBuilder version, string amount, string name = null, Guid? responder = null)
        {
            var message = new FlowMessage { VersionId = version.VersionId, FlowName = name ?? "Review " + amount };
            var data = new DataMessageBase { DataId = version.Amount };
            data.AddValue(amount);
            message.Data.Add(data);
            var role = new RoleMessageBase { RoleId = version.Responder, Name = "Responder" };
            role.Members.Add(new SimpleSecurityMemberMessage { Id = responder ?? AdministratorId });
            message.Roles.Add(role);
            // Result blocks until the flow has been started.
            return Run(id => new FlowAction(id).StartFlowAsync(message).Result);
        }

        internal static FlowStepMessage WaitingTask(Guid flowId)
        {
            // Single holds because the flows here wait on exactly one step at a time.
            return Run(id => new OperationAction(id).GetFlowWaitingStepsByFlowId(flowId)).Single();
        }

        internal static void Respond(Guid flowId, FlowStepMessage step, string response)
        {
            // The task has one addressee, so it has exactly one StepTo.
            Run(id => { new TaskAction(id).RespondAsync(new TaskMessage { FlowId = flowId, FlowStepId = step.FlowStepId, FlowStepToId = step.StepTos.Single().FlowStepToId, ResponseKey = response }).Wait(); return 0; });
        }

        internal static string Data(Guid flowId, Guid dataId)
        {
            // SingleOrDefault returns null for data with no value, as after a script that failed.
            return Run(id => new FlowAction(id).GetFlowInfoById(flowId)).Data.Single(d => d.DataId == dataId).Values.SingleOrDefault();
        }

        [Fact]
        public void FlowWaitsOnItsUserTaskAndRunsToItsEndOnceResponded()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version, "150");

            FlowStepMessage task = WaitingTask(flow.FlowId);
            Assert.Equal(userTask, task.TemplateStepId);
            Assert.Equal(AdministratorId, task.StepTos.Single().UserId);
            // The flow stays Active while its user task waits.
            Assert.Equal(FlowStatus.Active, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            var guestForm = Run(id => new TaskAction(id).GetGuestTaskRenderInfo(new GuestTaskRequest { FlowId = flow.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.StepTos.Single().FlowStepToId }));
            Assert.Equal(new[] { "OK" }, guestForm.ResponsesConfiguration.Responses.Select(r => r.Key));
            // The invariant culture keeps the decimal's reading independent of the machine's
            // culture.
            Assert.Equal(150m, Convert.ToDecimal(guestForm.FlowDatas.Single(d => d.Id == version.Amount).Value, System.Globalization.CultureInfo.InvariantCulture));

            Respond(flow.FlowId, task, "OK");
            // Responding only queues the thread, and processing the queue runs the gateway, the
            // formula and the end.
            Run(id => new EngineAction(id).ProcessQueuedThreads());

            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            // The gateway's condition (Amount > 100) took the High formula: Result = Amount + 1.
            Assert.Equal("151", Data(flow.FlowId, version.Result));
            Assert.Equal(new[] { "Start", "Review", "Decide", "High", "End" }, Run(id => new FlowAction(id).GetFlowSteps(new FlowStepsRequest { FlowId = flow.FlowId })).Select(s => s.Name));
        }

        [Fact]
        public void TheStartFormOfATemplateNamedAloneIsItsProductionVersions()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();

            // Only TemplateId is given, so the form is that of the template's production version.
            var info = Run(id => new FlowAction(id).GetNewFlowRenderInfoWithDataAndRoles(new NewFlowRequest { TemplateId = version.TemplateId }));

            Assert.Equal(version.VersionId, info.VersionId);
            Assert.Contains(info.FlowRoles, role => role.Id == version.Responder);
        }

        [Fact]
        public void GatewayTakesItsDefaultConnectionWhenNoConditionHolds()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version, "40");
            Respond(flow.FlowId, WaitingTask(flow.FlowId), "OK");
            Run(id => new EngineAction(id).ProcessQueuedThreads());

            // 40 is not greater than 100, so the default Low formula gives 39.
            Assert.Equal("39", Data(flow.FlowId, version.Result));
        }

        [Fact]
        public void MailTaskSendsItsMailThroughTheSmtpServerOfTheSystemConfiguration()
        {
            var version = TemplateVersionBuilder.Mail();
            version.Save();
            using (var server = new SmtpReceiver())
            {
                FlowResponse flow = Start(version, "7");
                // The flow has no user task, so it reaches its end while Start runs, with no queue
                // processing.
                Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
                string text = server.WaitFor("Amount 7");
                Assert.Contains("Subject: Flow Review 7", text);
                Assert.Contains("reviewer@localhost", text);
            }
        }

        /// <summary>
        /// The script sets Result = Amount * 2, so 21 gives 42.
        /// </summary>
        private const string DoubleScript = "using Fennorix.Steps.Configuration.Scripting; public class Double : CodeBase, ICodeScript { " +
            "public void Execute() { Context.Flow.GetData(\"Result\").Value = (decimal)Context.Flow.GetData(\"Amount\").Value * 2; } " +
            "public int GetMaximumInstanceCount() { return 1; } public void WriteParameters() { } public bool IsParameterMappedToApplicationData(string name) { return false; } }";

        [Fact]
        public void ScriptTaskCompilesItsCodeAndWritesTheFlowData()
        {
            var version = TemplateVersionBuilder.Script(DoubleScript);
            version.Save();
            FlowResponse flow = Start(version, "21");

            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            Assert.Equal("42", Data(flow.FlowId, version.Result));
        }

        [Fact]
        public void ScriptThatDoesNotCompileFailsItsThread()
        {
            // The unknown type in the cast makes the script fail to compile. Its thread fails, and
            // Result gets no value.
            var version = TemplateVersionBuilder.Script(DoubleScript.Replace("(decimal)", "(nothing)"));
            version.Save();
            FlowResponse flow = Start(version, "21");

            Assert.Equal(ThreadStatus.Failed, Run(id => new FlowAction(id).GetFlowThreadsById(flow.FlowId)).Single().Status);
            Assert.Null(Data(flow.FlowId, version.Result));
        }

        /// <summary>
        /// The task site's calls, through the Backend API served by WebHost: the administrator's
        /// task form, and a response that changes the data the gateway decides on.
        /// </summary>
        [Fact]
        public void TaskSiteReadsTheTaskFormAndRespondsThroughTheBackendApi()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version, "150");
            FlowStepMessage task = WaitingTask(flow.FlowId);
            // Binding to port 0 gets a free port from the system. The probe is stopped so that
            // WebHost can bind that port.
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            int port = ((System.Net.IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The API folder is found four levels above the test binaries.
            WebHost.Server.Start(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../016_FennorixBackendAPI")), port, "/api");
            var config = new Qframework.Client.ServerConfig("http://127.0.0.1:" + port + "/api", "FennorixWebSite", "TaskAngular");
            var session = new Qframework.Client.Session.SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Qframework.Client.Connector(config, () => session.SessionId, () => session.TenantId);

            // GetTaskRenderInfo names the step ids TaskId and TaskToId.
            var form = connector.Put<Newtonsoft.Json.Linq.JObject>("GetTaskRenderInfo", new { FlowId = flow.FlowId, TaskId = task.FlowStepId, TaskToId = task.StepTos.Single().FlowStepToId });
            Assert.Equal("Review", (string)form["TaskName"]);
            Assert.Equal("OK", (string)form["ResponsesConfiguration"]["Responses"][0]["Key"]);
            connector.Post<Newtonsoft.Json.Linq.JObject>("RespondTask", new
            {
                FlowId = flow.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.StepTos.Single().FlowStepToId, ResponseKey = "OK",
                DataIdsWithValues = new[] { new KeyValuePair<Guid, string>(version.Amount, "40") }, Comment = "Lower"
            });
            Run(id => new EngineAction(id).ProcessQueuedThreads());

            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            Assert.Equal("39", Data(flow.FlowId, version.Result));
        }

        [Fact]
        public void CallActivityWaitsForTheFlowItStartsAndTakesBackItsResult()
        {
            TemplateVersionBuilder child;
            var version = TemplateVersionBuilder.Call(out child);
            child.Save();
            version.Save();
            FlowResponse flow = Start(version, "10");
            Assert.Equal(FlowStatus.Active, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));

            Run(id => new EngineAction(id).ProcessQueuedThreads());
            // The parent waits on the flow it started, so the queue is processed twice before the
            // parent is checked.
            Run(id => new EngineAction(id).ProcessQueuedThreads());

            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            // The child's High formula turns the mapped 10 into 11, which is mapped back into the
            // parent's Result.
            Assert.Equal("11", Data(flow.FlowId, version.Result));
        }

        [Fact]
        public void StageAlertIsMarkedReadOnceByItsFirstReader()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version, "150");
            Guid stageId = Guid.NewGuid();
            using (var context = new DataAccessContext())
            {
                // The stage rows are written directly. The stage_id column reuses the row id.
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_stage (id, flow_id, stage_id, time_started) VALUES (@id, @flow, @id, now())", context,
                    DataAccessHelper.CreateParameter(context, "id", stageId), DataAccessHelper.CreateParameter(context, "flow", flow.FlowId));
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow_stage_to (flow_stage_id, member_id, is_expected_time) VALUES (@id, @member, true)", context,
                    DataAccessHelper.CreateParameter(context, "id", stageId), DataAccessHelper.CreateParameter(context, "member", AdministratorId));
            }
            var request = new FlowStageToRequest { FlowId = flow.FlowId, StageId = stageId, MemberId = AdministratorId, IsExpectedTime = true };

            Run(id => new StageAction(id).SetStageAlertAsRead(request));
            Func<object> read = () => { using (var context = new DataAccessContext()) return DataAccessHelper.ExecuteScalar("SELECT time_read FROM flow_stage_to WHERE flow_stage_id = @id", context, DataAccessHelper.CreateParameter(context, "id", stageId)); };
            object first = read();
            Run(id => new StageAction(id).SetStageAlertAsRead(request));

            // The first call stamped time_read with a DateTime.
            Assert.IsType<DateTime>(first);
            // The second call leaves the first reader's time unchanged.
            Assert.Equal(first, read());
        }

        [Fact]
        public void PausedFlowRefusesAResponseUntilResumed()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version, "150");
            FlowStepMessage task = WaitingTask(flow.FlowId);

            Run(id => { new OperationAction(id).PauseFlowById(flow.FlowId); return 0; });
            // While the flow is paused, a response is refused with a FunctionalException.
            Assert.Throws<FunctionalException>(() => Respond(flow.FlowId, task, "OK"));

            // After Resume, the same task accepts the response it refused before.
            Run(id => { new OperationAction(id).ResumeFlowById(flow.FlowId); return 0; });
            Respond(flow.FlowId, task, "OK");
            Run(id => new EngineAction(id).ProcessQueuedThreads());
            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
        }

        /// <summary>
        /// The script requests url?amount=… and stores the reply's body in the answer parameter.
        /// </summary>
        private const string AskScript = "using System.Net; using Fennorix.Steps.Configuration.Scripting; public class Ask : CodeBase, ICodeScript { " +
            "public void Execute() { GetParameterData(\"answer\").Value = new WebClient().DownloadString(Context.GetParameter(\"url\").Value + \"?amount=\" + GetParameterData(\"amount\").Value); } " +
            "public int GetMaximumInstanceCount() { return 1; } public void WriteParameters() { } public bool IsParameterMappedToApplicationData(string name) { return false; } }";

        /// <summary>
        /// A service task runs the production operation of the package's stored integration: its
        /// code asks a server on 127.0.0.1 with the flow's Amount, and the answer lands in Result.
        /// </summary>
        [Fact]
        public void ServiceTaskRunsItsStoredIntegrationAndGoesOn()
        {
            Guid url = Guid.NewGuid(), amount = Guid.NewGuid(), answer = Guid.NewGuid();
            var definition = new TemplateIntegrationConfiguration { ProductionOperationName = "Ask" };
            definition.Parameters.AddRange(new[] { new TemplateIntegrationParameter { Id = url, Name = "url" }, new TemplateIntegrationParameter { Id = amount, Name = "amount" }, new TemplateIntegrationParameter { Id = answer, Name = "answer" } });
            definition.OperationVersions.Add(new TemplateIntegrationOperation { OperationName = "Ask", OperationLanguage = ScriptingLanguage.CSharp, OperationCode = AskScript });
            var integration = new TemplateIntegration { Id = Guid.NewGuid(), Name = "Ask", Configuration = SerializationUtility.ObjectToXmlString(definition) };
            var probe = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            probe.Start();
            // The prefix ends in "/", as HttpListener prefixes must.
            string prefix = "http://127.0.0.1:" + ((System.Net.IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            var version = new TemplateVersionBuilder();
            var task = new ServiceTaskConfiguration { IntegrationId = integration.Id };
            // The url parameter is given the listener's prefix as a fixed value. The amount and
            // answer parameters are tied to Amount and Result.
            task.ParameterMappings.Add(new IntegrationParameterMapping(url, Guid.Empty, prefix));
            task.ParameterMappings.Add(new IntegrationParameterMapping(amount, version.Amount, null));
            task.ParameterMappings.Add(new IntegrationParameterMapping(answer, version.Result, null));
            var start = version.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var service = version.AddStep("Ask", typeof(Fennorix.Bpmn.RunTime.Activities.ServiceTask), task);
            var end = version.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            version.Connect(start, service);
            version.Connect(service, end);
            version.Save();
            // The integration belongs to the version's package, so it is stored only after the
            // version has an id.
            integration.PackageId = version.VersionId;
            using (var context = new DataAccessContext())
                DataAdapterFactory.Instance.GetTemplateIntegrationDataAdapter(TenantId).Update(integration, context);

            using (var server = new System.Net.HttpListener())
            {
                server.Prefixes.Add(prefix);
                server.Start();
                // Serving starts before the flow does, because the service task makes its call
                // while Start runs. GetContext blocks until that call arrives.
                var request = System.Threading.Tasks.Task.Run(() =>
                {
                    var call = server.GetContext();
                    byte[] body = System.Text.Encoding.UTF8.GetBytes("42");
                    call.Response.OutputStream.Write(body, 0, body.Length);
                    call.Response.Close();
                    return call.Request.Url.PathAndQuery;
                });
                FlowResponse flow = Start(version, "21");

                // Result waits for the served call, whose query carries the flow's Amount of 21.
                Assert.Equal("/?amount=21", request.Result);
                Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
                Assert.Equal("42", Data(flow.FlowId, version.Result));
            }
        }

        [Fact]
        public void ServiceTaskWhoseIntegrationIsNotStoredFailsItsThread()
        {
            var version = new TemplateVersionBuilder();
            var start = version.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            // This integration id is never stored, so the service task fails its thread and the
            // flow stays Active.
            var service = version.AddStep("Ask", typeof(Fennorix.Bpmn.RunTime.Activities.ServiceTask), new ServiceTaskConfiguration { IntegrationId = Guid.NewGuid() });
            version.Connect(start, service);
            version.Save();
            FlowResponse flow = Start(version, "21");

            Assert.Equal(ThreadStatus.Failed, Run(id => new FlowAction(id).GetFlowThreadsById(flow.FlowId)).Single().Status);
            Assert.Equal(FlowStatus.Active, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
        }

        /// <summary>
        /// An async service task queues a job for its bot and waits; the bot completes the job with
        /// the flow's Result, and the flow goes on to its end.
        /// </summary>
        [Fact]
        public void AsyncServiceTaskWaitsForItsBotJobAndGoesOnOnceTheBotCompletesIt()
        {
            var bot = new Bot { Id = Guid.NewGuid(), Name = "Clerk" };
            var version = new TemplateVersionBuilder();
            var start = version.AddStep("Start", typeof(Fennorix.Bpmn.RunTime.Events.StartEvent), new StartEventConfiguration());
            var clerk = version.AddStep("Clerk", typeof(Fennorix.Bpmn.RunTime.Activities.AsyncServiceTask), new AsyncServiceTaskConfiguration { BotId = bot.Id });
            var end = version.AddStep("End", typeof(Fennorix.Bpmn.RunTime.Events.EndEvent), new EndEventConfiguration());
            version.Connect(start, clerk);
            version.Connect(clerk, end);
            version.Save();
            // The bot belongs to the version's package and is stored after the version is saved.
            bot.PackageId = version.VersionId;
            using (var context = new DataAccessContext())
                DataAdapterFactory.Instance.GetBotDataAdapter(TenantId).Update(bot, context);
            FlowResponse flow = Start(version, "5");

            // Starting the flow leaves exactly one active job for the bot, and that job names this
            // flow.
            BotJobRequestResponse job = Run(id => new BotJobAction(id).GetActiveBotJobsById(bot.Id)).Single();
            Assert.Equal(flow.FlowId, job.FlowId);
            Assert.Equal(FlowStatus.Active, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            var done = new BotJobMessage { FlowId = job.FlowId, FlowStepId = job.FlowStepId, BotId = bot.Id };
            var result = new DataMessageBase { DataId = version.Result };
            result.AddValue("6");
            done.Data.Add(result);
            // Completing the job writes Result 6 and queues the thread. Processing the queue then
            // takes the flow to its end.
            Run(id => new BotJobAction(id).CompleteBotJob(done));
            Run(id => new EngineAction(id).ProcessQueuedThreads());

            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
            Assert.Equal("6", Data(flow.FlowId, version.Result));
            // A completed job is no longer listed as active.
            Assert.Empty(Run(id => new BotJobAction(id).GetActiveBotJobsById(bot.Id)));
        }
    }
}

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A parallel gateway forks a formula branch and a user-task branch; its converging gateway
    /// joins them, so the flow ends only once the task is responded.
    /// </summary>
    [Collection("Host")]
    public class ParallelFlowTests
    {
        [Fact]
        public void JoinWaitsForEveryBranch()
        {
            Guid task;
            var version = TemplateVersionBuilder.Parallel(out task);
            version.Save();
            FlowResponse flow = FlowRunTests.Start(version, "10");
            // This pass runs the formula branch: Result becomes 11 while the task branch still
            // waits.
            FlowRunTests.Run(id => { new EngineAction(id).ProcessQueuedThreads(); return 0; });

            FlowStepMessage waiting = FlowRunTests.WaitingTask(flow.FlowId);
            Assert.Equal(task, waiting.TemplateStepId);
            Assert.Equal("11", FlowRunTests.Data(flow.FlowId, version.Result));
            Assert.Equal(FlowStatus.Active, FlowRunTests.Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));

            FlowRunTests.Respond(flow.FlowId, waiting, "OK");
            FlowRunTests.Run(id => { new EngineAction(id).ProcessQueuedThreads(); return 0; });
            // The join had both branches only once the task was answered, so the flow ends only
            // now.
            Assert.Equal(FlowStatus.Finalized, FlowRunTests.Run(id => new FlowAction(id).GetFlowStatusById(flow.FlowId)));
        }
    }
}
