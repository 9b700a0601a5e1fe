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
using Fennorix.DataLayer.Storage;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// Starts flows and reads them: their data, roles, steps and threads.
    /// </summary>
    public partial class FlowAction : FlowActionBase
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
            // No comment is stored for flows started from this message.
            return StartFlowAsync(req, null);
        }

        /// <summary>
        /// Starts a flow from the task site's start form: its data values, role members,
        /// attachments (uploaded with it, or before to the temporary store) and comment.
        /// </summary>
        public Task<FlowResponse> StartFlowAsync(Fennorix.BusinessLayer.Messages.Qform.Flow.StartFlowRequest req)
        {
            var message = new FlowMessage { VersionId = req.VersionId, TemplateId = req.TemplateId, FlowName = req.FlowName, FlowDescription = req.FlowDescription };
            message.Data.AddRange(ToDataMessages(req.DataIdsWithValues));
            // The task site may send no roles or attachments; either is treated as empty.
            foreach (var role in req.Roles ?? new List<Fennorix.BusinessLayer.Messages.Qform.Flow.FlowRoleResponse>())
            {
                var roleMessage = new RoleMessageBase { RoleId = role.Id, Name = role.Name };
                roleMessage.Members.AddRange(role.Members.Select(m => new SimpleSecurityMemberMessage { Id = m.Id, Name = m.Name }));
                message.Roles.Add(roleMessage);
            }
            message.Attachments.AddRange(req.Attachments ?? new List<AttachmentMessage>());
            return StartFlowAsync(message, req.Comment);
        }

        /// <summary>
        /// The version named, or the production version of the template where a request names
        /// only the template (the task site's start form).
        /// </summary>
        private TemplateVersion GetTemplateVersion(Guid templateId, Guid versionId, DataAccessContext context)
        {
            // Guid.Empty means the request named only the template.
            if (versionId == Guid.Empty)
            {
                var template = new Template { Id = templateId };
                DataAdapterFactory.Instance.GetTemplateDataAdapter(TenantId).Fill(template, context);
                versionId = template.ProductionVersionId;
            }
            return DataAdapterFactory.Instance.GetTemplateRunTimeDataAdapter(TenantId).GetTemplateVersion(versionId, context);
        }

        /// <summary>
        /// All in one transaction, so a failure after the insert also removes the new flow. The
        /// flow is inserted before its data is filled and saved, so it has an id to hang them on.
        /// </summary>
        private Task<FlowResponse> StartFlowAsync(FlowMessage req, string comment)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                TemplateVersion version = GetTemplateVersion(req.TemplateId, req.VersionId, context);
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
                // ApplyData skips data ids the flow does not hold, so it must run after
                // FillFlowData. Run before it, every value sent would be dropped.
                ApplyData(flow, req.Data);
                foreach (RoleMessageBase roleMessage in req.Roles)
                {
                    // The roles are created new from the message; the flow had none yet.
                    var role = new FlowRole { FlowId = flow.Id, TemplateRole = roleMessage.RoleId, Name = roleMessage.Name, Status = ItemStatus.New };
                    foreach (SimpleSecurityMemberMessage member in roleMessage.Members)
                        role.Members.Add(new SecurityMember { Id = member.Id, Name = member.Name });
                    flow.Roles.Add(role);
                }
                flows.SaveFlowData(flow, context);
                DataAdapterFactory.Instance.GetFlowRoleDataAdapter(TenantId).SaveFlowRoles(flow, context);
                AddAttachments(flow, req.Attachments, UserId, context);
                if (!string.IsNullOrEmpty(comment))
                    DataAdapterFactory.Instance.GetFlowCommentDataAdapter(TenantId).Insert(flow.Id, null, UserId == Guid.Empty ? (Guid?)null : UserId, comment, context);

                // The thread starts last, once data, roles and attachments are in place for the
                // start step to see.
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
                    // Only member ids are returned; the names stay empty.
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
                var flowSteps = DataAdapterFactory.Instance.GetFlowStepDataAdapter(TenantId);
                // Step addressees are read with one query per step.
                List<FlowStepMessage> steps = flowSteps.GetFlowSteps(req.FlowId, context).Select(step => ToMessage(step, stepTos.GetByFlowStep(step.Id, context))).ToList();
                Dictionary<Guid, Guid> classes = flowSteps.GetFlowStepClasses(req.FlowId, context);
                // A step gets TemplateStep only where its class is known; otherwise that stays
                // null.
                foreach (FlowStepMessage step in steps.Where(s => classes.ContainsKey(s.TemplateStepId)))
                    step.TemplateStep = new Fennorix.BusinessLayer.Messages.Templates.SimpleTemplateStepMessage { TemplateStepId = step.TemplateStepId, TemplateStepClassId = classes[step.TemplateStepId] };
                FillAddressees(req.FlowId, steps, stepTos, context);
                return steps;
            }
        }

        /// <summary>
        /// Each addressee's name, the time of its answer and of its notice's dispatch, delivery and
        /// reading, as the flow's tracking shows them.
        /// </summary>
        private void FillAddressees(Guid flowId, List<FlowStepMessage> steps, Fennorix.DataLayer.Flows.FlowStepToDataAdapters.FlowStepToDataAdapter stepTos, DataAccessContext context)
        {
            var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
            var responses = stepTos.GetResponses(flowId, context);
            var notices = stepTos.GetNotices(flowId, context);
            foreach (FlowStepMessage step in steps)
            {
                // Addressees without a user id keep no name, queue flag or times.
                foreach (FlowStepToMessage to in step.StepTos.Where(t => t.UserId.HasValue))
                {
                    var member = nodes.GetMember(to.UserId.Value, context);
                    // A notice is matched by step and user; where several match, the first is
                    // used.
                    var notice = notices.FirstOrDefault(n => n.Item1 == step.FlowStepId && n.Item2 == to.UserId.Value);
                    to.UserName = member == null ? null : member.Name;
                    to.IsWorkQueue = member != null && member.MemberType == SecurityMemberType.WorkQueue;
                    // The cast to DateTime? makes FirstOrDefault yield null when there is no
                    // response, rather than DateTime.MinValue.
                    to.Responded = responses.Where(r => r.Item1 == to.FlowStepToId).Select(r => (DateTime?)r.Item4).FirstOrDefault();
                    // Without a notice, dispatch, delivery and read times all stay null.
                    to.Dispatched = notice == null ? null : notice.Item3;
                    to.Delivered = notice == null ? null : notice.Item4;
                    to.Read = notice == null ? null : notice.Item5;
                }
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

        /// <summary>
        /// A new flow of a template version as its start form shows it: the version's data items,
        /// empty.
        /// </summary>
        public FlowMessage GetNewFlow(NewFlowRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                TemplateVersion version = GetTemplateVersion(req.TemplateId, req.VersionId, context);
                // StarterUser is the session's user, Guid.Empty where there is none.
                var message = new FlowMessage { TemplateId = version.TemplateId, VersionId = version.Id, TemplateVersionName = version.Name, FlowName = version.Name, StarterUser = UserId };
                message.Data.AddRange(version.Data.Select(d => new DataMessageBase { DataId = d.Id, Name = d.Name }));
                return message;
            }
        }

        /// <summary>
        /// What the task site's start form shows: the version's data items and the roles its
        /// user steps are addressed to. A guest gets it only of a version open to guests.
        /// </summary>
        public Fennorix.BusinessLayer.Messages.Qform.Flow.StartFlowRenderInfoResponse GetNewFlowRenderInfoWithDataAndRoles(NewFlowRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                TemplateVersion version = GetTemplateVersion(req.TemplateId, req.VersionId, context);
                // The guest check applies only to guest requests; other callers get any version.
                if (req is NewGuestFlowRequest && !version.AllowStartAsGuest)
                    throw new Qframework.Common.Exceptions.NotAuthorizedException(Qframework.Common.Properties.Resources.AccessDenied);
                var template = new Template { Id = version.TemplateId };
                DataAdapterFactory.Instance.GetTemplateDataAdapter(TenantId).Fill(template, context);
                var response = new Fennorix.BusinessLayer.Messages.Qform.Flow.StartFlowRenderInfoResponse { TemplateId = version.TemplateId, VersionId = version.Id, TemplateName = template.Name, VersionName = version.Name };
                response.FlowDatas.AddRange(version.Data.Select(d => new Fennorix.Angular.Messages.Flow.FlowDataResponse { Id = d.Id, Name = d.Name }));
                // Distinct lists a role addressed by several steps once. Every role is offered as
                // allowing several members.
                response.FlowRoles.AddRange(version.Steps.SelectMany(s => s.AddresseeRoles).Distinct()
                    .Select(role => new Fennorix.BusinessLayer.Messages.Qform.Flow.FlowRoleResponse { Id = role, AllowsMultipleMembers = true }));
                return response;
            }
        }

        public FlowMessage GetNewFlowRenderInfo(NewFlowRequest req)
        {
            return GetNewFlow(req);
        }

        public FlowMessage GetFlowRenderInfoById(Guid flowId)
        {
            return GetFlowInfoById(flowId);
        }

        public FlowMessage GetStartedFlowRenderInfoById(Guid flowId)
        {
            return GetFlowInfoById(flowId);
        }

        public FlowMessage GetEditFlowRenderInfoById(Guid flowId)
        {
            return GetFlowInfoById(flowId);
        }

        /// <summary>
        /// The flow as it stood at one of its steps (its data as they are now).
        /// </summary>
        public FlowMessage GetFlowDataWhenStep(FlowStepRequest req)
        {
            return GetFlowInfoById(req.FlowId);
        }

        public List<DataMessage> GetFlowDataById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                return flow.Data.Select(d =>
                {
                    var message = new DataMessage { DataId = d.TemplateData.Id, Name = d.TemplateData.Name };
                    message.Values.AddRange(d.Values.Select(v => v.Value));
                    return message;
                }).ToList();
            }
        }

        /// <summary>
        /// Changes a flow's name, description and data, as its edit form sends them.
        /// </summary>
        public Task EditFlowAsync(FlowMessage req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                // Only Active or Paused flows can be edited.
                if (flow.Status != FlowStatus.Active && flow.Status != FlowStatus.Paused)
                    throw new Qframework.Common.Exceptions.FunctionalException(Properties.Resources.InvalidFlowStatus);
                var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId);
                // An empty or null name keeps the current one. A null description keeps the
                // current one, while an empty description clears it.
                if (!string.IsNullOrEmpty(req.FlowName))
                    flow.Name = req.FlowName;
                if (req.FlowDescription != null)
                    flow.Description = req.FlowDescription;
                flows.UpdateNameAndDescription(flow, context);
                // Data items the request omits keep their values.
                ApplyData(flow, req.Data);
                flows.SaveFlowData(flow, context);
                context.Commit();
            }
            return Task.FromResult(0);
        }

        public FlowStageMessage GetFlowStageById(Guid flowId, Guid stageId)
        {
            // A stage can appear more than once; the last entry in list order is returned, or null
            // where the flow never entered it.
            return GetFlowStagesById(flowId).LastOrDefault(s => s.StageId == stageId);
        }

        public List<FlowStageMessage> GetFlowStagesById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetFlowStageDataAdapter(TenantId).GetStages(flowId, context)
                    .Select(s => new FlowStageMessage { FlowId = flowId, StageId = s.Item1, TimeStarted = s.Item2, TimeEnded = s.Item3 }).ToList();
            }
        }

        public FlowStepMessage GetFlowStepById(Guid stepId, Guid flowId)
        {
            // Null where the flow has no step with that id.
            return GetFlowSteps(new FlowStepsRequest { FlowId = flowId }).SingleOrDefault(s => s.FlowStepId == stepId);
        }

        /// <summary>
        /// The step and the steps that led to it, latest first.
        /// </summary>
        public List<FlowStepMessage> GetFlowStepHistoryById(Guid stepId, Guid flowId)
        {
            List<FlowStepMessage> steps = GetFlowSteps(new FlowStepsRequest { FlowId = flowId });
            var history = new List<FlowStepMessage>();
            FlowStepMessage step = steps.SingleOrDefault(s => s.FlowStepId == stepId);
            // The walk ends where a step has no previous step or its previous step is not among
            // the flow's steps. For example, with C after B after A, asking for C gives [C, B, A].
            while (step != null)
            {
                history.Add(step);
                step = step.PreviousStepId.HasValue ? steps.SingleOrDefault(s => s.FlowStepId == step.PreviousStepId.Value) : null;
            }
            return history;
        }

        public List<FlowCommentMessage> GetFlowCommentsById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetFlowCommentDataAdapter(TenantId).GetComments(flowId, context)
                    .Select(c => new FlowCommentMessage { Id = c.Item1, FlowId = flowId, FlowStepId = c.Item2, UserId = c.Item3, Comment = c.Item4, TimeCreated = c.Item5 }).ToList();
            }
        }

        public List<AttachmentMessageBase> GetFlowAttachmentsWithVersionsById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                var attachments = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId);
                attachments.FillFlowAttachments(flow, context);
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                return flow.Attachments.Select(a => AttachmentAction.ToMessage(a, attachments.GetVersions(a, context), id => nodes.GetMember(id, context)?.Name)).ToList();
            }
        }

        public bool ExistsFlowAttachmentById(Guid flowId, string name)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(TenantId).FillFlowAttachments(flow, context);
                return flow.FindAttachment(name) != null;
            }
        }

        public List<RoleMessage> GetFlowRolesById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowRoleDataAdapter(TenantId).FillFlowRoles(flow, context);
                return flow.Roles.Select(r =>
                {
                    var message = new RoleMessage { RoleId = r.TemplateRole, Name = r.Name };
                    message.Members.AddRange(r.Members.Select(m => new SimpleSecurityMemberMessage { Id = m.Id }));
                    return message;
                }).ToList();
            }
        }

        /// <summary>
        /// The log of a flow: the responses given on its tasks.
        /// </summary>
        public FlowLogResponse GetFlowLogById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var log = new FlowLogResponse();
                log.Entries.AddRange(DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).GetResponses(flowId, context)
                    .Select(r => new FlowLogEntryResponse { Id = r.Item1, MemberId = r.Item2, ActionName = r.Item3, TimeStamp = r.Item4 }));
                return log;
            }
        }

        /// <summary>
        /// For each data item named in the message, its values are replaced, not merged; an empty
        /// value list clears the item. Ids the flow does not hold are skipped without error. Items
        /// the message omits are not touched.
        /// </summary>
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

        /// <summary>
        /// The values the task site sends, one pair a value, as a data message a data item.
        /// </summary>
        internal static List<DataMessageBase> ToDataMessages(List<KeyValuePair<Guid, string>> values)
        {
            // A null list gives no messages. Pairs with the same id are grouped in their order.
            // For example, (A,"x"), (B,"y"), (A,"z") gives A with ["x","z"] and B with ["y"].
            return (values ?? new List<KeyValuePair<Guid, string>>()).GroupBy(v => v.Key).Select(g =>
            {
                var message = new DataMessageBase { DataId = g.Key };
                message.Values.AddRange(g.Select(v => v.Value));
                return message;
            }).ToList();
        }

        /// <summary>
        /// Stores the attachments sent with a flow or a task: with their content, or uploaded
        /// before to the web application's temporary store under their id.
        /// </summary>
        internal static void AddAttachments(Flow flow, List<AttachmentMessageBase> attachments, Guid userId, DataAccessContext context)
        {
            // An attachment keeps the id it was sent with. One sent without content is read from
            // the temporary store under that id and the user, and the temporary copy is then
            // deleted.
            var temporary = new TempLocalStorage();
            foreach (AttachmentMessageBase message in attachments)
            {
                var attachment = new FlowAttachment { Id = message.AttachId, Flow = flow, Name = message.Name, Content = message.Content };
                if (attachment.Content == null)
                {
                    attachment.Content = temporary.GetTempAttachmentContentAsync(message.AttachId, userId).GetAwaiter().GetResult();
                    temporary.DeleteTempAttachmentAsync(message.AttachId, userId).GetAwaiter().GetResult();
                }
                DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(flow.TenantId).Insert(attachment, userId, context);
                flow.Attachments.Add(attachment);
            }
        }

        /// <summary>
        /// One message per data item, with the template's id and name and every stored value.
        /// </summary>
        internal static List<DataMessageBase> ToDataMessages(Flow flow)
        {
            return flow.Data.Select(d =>
            {
                var message = new DataMessageBase { DataId = d.TemplateData.Id, Name = d.TemplateData.Name };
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
            // The start event is recognised by the step class's assembly-qualified type name,
            // compared ordinally; the trailing comma keeps longer type names from matching.
            // Failing that, the first top-level step no connection leads to is used, in version
            // order. A version with neither cannot start.
            TemplateStep start = version.Steps.FirstOrDefault(s => s.StepClass != null && s.StepClass.StartsWith("Fennorix.Bpmn.RunTime.Events.StartEvent,", StringComparison.Ordinal))
                ?? version.Steps.FirstOrDefault(s => s.ParentStep == null && !version.Connections.Any(c => c.ToTemplateStepId == s.Id));
            if (start == null)
                throw new Qframework.Common.Exceptions.FunctionalException(Properties.Resources.FlowOrFlowStepDoesNotExist);
            return start;
        }
    }
}
