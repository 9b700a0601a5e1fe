using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Storage;
using Fennorix.Steps.Configuration;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// Starts a flow from a step of another (its child), handing it the mapped data, role members
    /// and attachments, and takes them back from it once it ends. The child's first thread is
    /// queued for the engine; when the child ends, the engine queues the thread that waits on it.
    /// </summary>
    public static class StepStartFlow
    {
        public static DateTime GetDateToWait(FlowThread thread, TimeInfo time)
        {
            // The wait date follows the same rule as a synchronization step.
            return StepSynchronization.GetDateToWait(thread.CurrentStep, time);
        }

        /// <summary>
        /// The version, or the template's production version when none is named; null when the
        /// template has none.
        /// </summary>
        public static TemplateVersion GetTemplateVersion(Guid templateId, Guid versionId, Guid tenantId, DataAccessContext context)
        {
            // Guid.Empty as version means the template's production version.
            if (versionId == Guid.Empty)
            {
                var template = new Template(templateId);
                DataAdapterFactory.Instance.GetTemplateDataAdapter(tenantId).Fill(template, context);
                versionId = template.ProductionVersionId;
            }
            // Null when the template has no production version; StartFlow needs a non-null
            // version.
            return versionId == Guid.Empty ? null : DataAdapterFactory.Instance.GetTemplateRunTimeDataAdapter(tenantId).GetTemplateVersion(versionId, context);
        }

        public static void StartFlow(FlowThread thread, Guid tenantId, TemplateVersion version, string flowName, string flowDescription, List<ItemMapping> dataMappings, List<ItemMapping> roleMappings,
            bool addAttachmentsToChild, bool waitForCompletion, DataAccessContext writeContext, DataAccessContext readContext, Guid actionId)
        {
            Flow parent = thread.Flow;
            var child = new Flow
            {
                TenantId = tenantId,
                TemplateVersionId = version.Id,
                TemplateVersion = version,
                Name = string.IsNullOrEmpty(flowName) ? version.Name : flowName,
                Description = flowDescription,
                Status = FlowStatus.Active,
                StarterUser = parent.StarterUser,
                TimeStarted = TimestampFactory.Instance.UTCNow
            };
            var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId);
            flows.Insert(child, writeContext);
            // The child's data must be loaded before CopyData, which skips any mapped data not
            // found on the child.
            flows.FillFlowData(child, readContext);
            CopyData(parent, child, dataMappings, false);
            flows.SaveFlowData(child, writeContext);
            CopyRoles(parent, child, roleMappings, false);
            DataAdapterFactory.Instance.GetFlowRoleDataAdapter(tenantId).SaveFlowRoles(child, writeContext);
            if (addAttachmentsToChild)
                CopyAttachments(parent, child, false, true, tenantId, readContext, writeContext);

            // The start step is the one whose class names the BPMN start event (the comma matches
            // the type name exactly), else the first step with no incoming connection. When every
            // step has one, First throws InvalidOperationException.
            TemplateStep start = version.Steps.FirstOrDefault(s => s.StepClass != null && s.StepClass.StartsWith("Fennorix.Bpmn.RunTime.Events.StartEvent,", StringComparison.Ordinal))
                ?? version.Steps.First(s => !version.Connections.Any(c => c.ToTemplateStepId == s.Id));
            var step = new FlowStep { Id = Guid.NewGuid(), FlowId = child.Id, TemplateStepId = start.Id, TemplateStep = start, Name = start.Name, FlowStepName = start.Name, Description = start.Description, StepStatus = StepStatus.Normal, TimeStarted = child.TimeStarted, Flow = child };
            DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId).Insert(step, writeContext);
            var childThread = new FlowThread { Id = Guid.NewGuid(), FlowId = child.Id, TenantId = tenantId, Flow = child, CurrentStep = step, ThreadStatus = ThreadStatus.Ready };
            DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId).Insert(childThread, writeContext);
            // TimeSpan.Zero queues the child's first thread for processing without delay.
            DataAdapterFactory.Instance.GetEngineDataAdapter(tenantId).WriteThreadToProcessRequest(child.Id, childThread.Id, TimeSpan.Zero, writeContext);

            // Only a waiting start records the child on the parent's step; otherwise the parent
            // keeps no link to it.
            if (waitForCompletion)
            {
                thread.CurrentStep.StartedFlow = child;
                DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId).UpdateStartedFlow(thread.CurrentStep, writeContext);
            }
        }

        /// <summary>
        /// Takes the mapped data values back from the ended child.
        /// </summary>
        public static void UpdateData(Flow parent, Flow child, List<ItemMapping> dataMappings, Guid tenantId, DataAccessContext context)
        {
            // The child's version and data are loaded again from the store before values are
            // copied back.
            child.TemplateVersion = DataAdapterFactory.Instance.GetTemplateRunTimeDataAdapter(tenantId).GetTemplateVersion(child.TemplateVersionId, context);
            DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId).FillFlowData(child, context);
            CopyData(child, parent, dataMappings, true);
        }

        public static void UpdateRoles(Flow parent, Flow child, List<ItemMapping> roleMappings, Guid tenantId, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetFlowRoleDataAdapter(tenantId).FillFlowRoles(child, context);
            CopyRoles(child, parent, roleMappings, true);
        }

        /// <summary>
        /// Takes the child's attachments back: those of the parent's names when updating, the
        /// others when incorporating.
        /// </summary>
        public static void UpdateAttachments(FlowStep currentStep, Flow parent, Flow child, bool updateAttachmentsFromChild, bool incorporateChildAttachments, Guid tenantId, DataAccessContext context)
        {
            // Reads and writes both use the one context given.
            CopyAttachments(child, parent, updateAttachmentsFromChild, incorporateChildAttachments, tenantId, context, context);
        }

        private static void CopyData(Flow from, Flow to, List<ItemMapping> mappings, bool back)
        {
            // Null mappings copy nothing.
            foreach (ItemMapping mapping in mappings ?? new List<ItemMapping>())
            {
                // Mappings are always written parent to child: SourceId is the parent's item,
                // TargetId the child's. When copying back the two swap.
                FlowData source = from.FindData(back ? mapping.TargetId : mapping.SourceId);
                FlowData target = to.FindData(back ? mapping.SourceId : mapping.TargetId);
                if (source == null || target == null)
                    continue;
                // New instances, so the two flows never share value objects; a source with no
                // values clears the target.
                target.Values = source.Values.Select(v => new FlowDataInstance(v.Value)).ToList();
                target.Status = ItemStatus.Modified;
            }
        }

        private static void CopyRoles(Flow from, Flow to, List<ItemMapping> mappings, bool back)
        {
            foreach (ItemMapping mapping in mappings ?? new List<ItemMapping>())
            {
                FlowRole source = from.FindRole(back ? mapping.TargetId : mapping.SourceId);
                if (source == null)
                    continue;
                Guid targetId = back ? mapping.SourceId : mapping.TargetId;
                FlowRole target = to.FindRole(targetId);
                if (target == null)
                {
                    // A mapped role the target lacks is created under the source role's name.
                    target = new FlowRole { FlowId = to.Id, TemplateRole = targetId, Name = source.Name };
                    to.Roles.Add(target);
                }
                // Members are replaced wholly, copied into a new list.
                target.Members = source.Members.ToList();
                target.Status = ItemStatus.Modified;
            }
        }

        private static void CopyAttachments(Flow from, Flow to, bool replace, bool add, Guid tenantId, DataAccessContext readContext, DataAccessContext writeContext)
        {
            var attachments = DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId);
            attachments.FillFlowAttachments(from, readContext);
            attachments.FillFlowAttachments(to, readContext);
            foreach (FlowAttachment attachment in from.Attachments)
            {
                FlowAttachment existing = to.FindAttachment(attachment.Name);
                // A name the target lacks is copied only when add is set; a name it has is
                // overwritten only when replace is set.
                if (existing == null ? !add : !replace)
                    continue;
                // Content is loaded only for attachments that will be copied.
                attachments.FillContentAsync(attachment, readContext).GetAwaiter().GetResult();
                if (existing == null)
                    attachments.Insert(new FlowAttachment { Flow = to, Name = attachment.Name, Description = attachment.Description, Content = attachment.Content }, to.StarterUser == null ? Guid.Empty : to.StarterUser.Id, writeContext);
                else
                {
                    existing.Content = attachment.Content;
                    // An existing attachment keeps its identity; only its content is overwritten
                    // in storage.
                    StorageFactory.GetStorage(tenantId, writeContext).Update(existing).GetAwaiter().GetResult();
                }
            }
        }
    }
}
