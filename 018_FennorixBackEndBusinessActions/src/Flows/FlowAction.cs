using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// Starts flows and reads them: their data, roles, steps and threads.
    /// </summary>
    public class FlowAction : FlowActionBase
    {
        public FlowAction()
        {
        }

        public FlowAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// Starts a flow of the template version the message names, with the data and role
        /// members it carries, and runs it up to its first waiting step.
        /// </summary>
        public Task<FlowResponse> StartFlowAsync(FlowMessage req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                TemplateVersion version = DataAdapterFactory.Instance.GetTemplateRunTimeDataAdapter(TenantId).GetTemplateVersion(req.VersionId, context);
                var flow = new Flow
                {
                    TenantId = TenantId,
                    TemplateVersionId = version.Id,
                    TemplateVersion = version,
                    Name = string.IsNullOrEmpty(req.FlowName) ? version.Name : req.FlowName,
                    Description = req.FlowDescription,
                    Status = FlowStatus.Active,
                    StarterUser = UserId == Guid.Empty ? null : new User(UserId),
                    TimeStarted = TimestampFactory.Instance.UTCNow
                };
                var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId);
                flows.Insert(flow, context);
                flows.FillFlowData(flow, context);
                ApplyData(flow, req.Data);
                foreach (RoleMessageBase roleMessage in req.Roles)
                {
                    var role = new FlowRole { FlowId = flow.Id, TemplateRole = roleMessage.RoleId, Name = roleMessage.Name, Status = ItemStatus.New };
                    foreach (SimpleSecurityMemberMessage member in roleMessage.Members)
                        role.Members.Add(new SecurityMember { Id = member.Id, Name = member.Name });
                    flow.Roles.Add(role);
                }
                flows.SaveFlowData(flow, context);
                DataAdapterFactory.Instance.GetFlowRoleDataAdapter(TenantId).SaveFlowRoles(flow, context);

                EngineAction.StartThread(flow, GetStartStep(version), ActionGuid, context);
                context.Commit();
                return Task.FromResult(new FlowResponse { FlowId = flow.Id, FlowCorrelativeId = flow.CorrelativeId, FlowName = flow.Name });
            }
        }

        public FlowMessage GetFlowInfoById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                var message = new FlowMessage
                {
                    FlowId = flow.Id,
                    FlowCorrelativeId = flow.CorrelativeId,
                    FlowName = flow.Name,
                    FlowDescription = flow.Description,
                    TemplateId = flow.TemplateVersion.TemplateId,
                    VersionId = flow.TemplateVersionId,
                    TemplateVersionName = flow.TemplateVersion.Name,
                    StartDate = flow.TimeStarted,
                    StarterUser = flow.StarterUser == null ? Guid.Empty : flow.StarterUser.Id
                };
                message.Data.AddRange(ToDataMessages(flow));
                foreach (FlowRole role in flow.Roles)
                {
                    var roleMessage = new RoleMessageBase { RoleId = role.TemplateRole, Name = role.Name };
                    roleMessage.Members.AddRange(role.Members.Select(m => new SimpleSecurityMemberMessage { Id = m.Id }));
                    message.Roles.Add(roleMessage);
                }
                return message;
            }
        }

        public List<FlowStepMessage> GetFlowSteps(FlowStepsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var stepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId);
                return DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId).GetFlowSteps(req.FlowId, context)
                    .Select(step => ToMessage(step, stepTos.GetByFlowStep(step.Id, context))).ToList();
            }
        }

        public List<FlowThreadMessage> GetFlowThreadsById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetFlowThreads(flowId, context)
                    .Select(t => new FlowThreadMessage { ThreadId = t.Id, FlowId = t.FlowId, CurrentStepId = t.CurrentStepId, Status = t.ThreadStatus, ErrorMessage = t.ErrorMessage.ToString() })
                    .ToList();
            }
        }

        /// <summary>
        /// The flow's status as it is stored.
        /// </summary>
        public FlowStatus GetFlowStatusById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                return flow.Status;
            }
        }

        internal static void ApplyData(Flow flow, List<DataMessageBase> data)
        {
            foreach (DataMessageBase dataMessage in data)
            {
                FlowData flowData = flow.FindData(dataMessage.DataId);
                if (flowData == null)
                    continue;
                flowData.Values.Clear();
                foreach (string value in dataMessage.Values)
                    flowData.Values.Add(new FlowDataInstance(value));
                flowData.Status = ItemStatus.Modified;
            }
        }

        internal static List<DataMessageBase> ToDataMessages(Flow flow)
        {
            return flow.Data.Select(d =>
            {
                var message = new DataMessageBase { DataId = d.TemplateData.Id };
                message.Values.AddRange(d.Values.Select(v => v.Value));
                return message;
            }).ToList();
        }

        internal static FlowStepMessage ToMessage(FlowStep step, List<FlowStepTo> stepTos)
        {
            var message = new FlowStepMessage
            {
                FlowStepId = step.Id,
                FlowId = step.FlowId,
                TemplateStepId = step.TemplateStepId,
                Name = step.Name,
                Description = step.Description,
                Status = step.StepStatus,
                TimeStarted = step.TimeStarted,
                PreviousStepId = step.PreviousStepId
            };
            message.StepTos.AddRange(stepTos.Select(to => new FlowStepToMessage
            {
                FlowStepToId = to.FlowStepToId,
                UserId = to.UserId,
                Status = to.Status,
                Progress = to.Progress,
                ResponseKey = to.ResponseKey,
                Comments = to.Comments
            }));
            return message;
        }

        /// <summary>
        /// The step a flow starts on: the start event, else the one step no connection leads to.
        /// </summary>
        private static TemplateStep GetStartStep(TemplateVersion version)
        {
            TemplateStep start = version.Steps.FirstOrDefault(s => s.StepClass != null && s.StepClass.StartsWith("Fennorix.Bpmn.RunTime.Events.StartEvent,", StringComparison.Ordinal))
                ?? version.Steps.FirstOrDefault(s => s.ParentStep == null && !version.Connections.Any(c => c.ToTemplateStepId == s.Id));
            if (start == null)
                throw new Qframework.Common.Exceptions.FunctionalException(Properties.Resources.FlowOrFlowStepDoesNotExist);
            return start;
        }
    }
}
