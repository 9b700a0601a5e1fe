using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A running or ended instance of a template version, with its data, roles and attachments.
    /// </summary>
    public class Flow
    {
        private List<FlowData> data = new List<FlowData>();
        private List<FlowRole> roles = new List<FlowRole>();
        private List<FlowAttachment> attachments = new List<FlowAttachment>();
        private List<FlowStep> steps = new List<FlowStep>();
        private Dictionary<Guid, Guid> eventHandlers = new Dictionary<Guid, Guid>();

        public Flow()
        {
        }

        public Flow(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        /// <summary>
        /// The flow's status as the flow that started it reads it: ended (Finished) or ended by
        /// an administrator (Aborted).
        /// </summary>
        public FlowStatus FlowStatus
        {
            // Finalized reads as Finished and AdminFinalized reads as Aborted. Every other status
            // passes through unchanged.
            get { return Status == FlowStatus.Finalized ? FlowStatus.Finished : Status == FlowStatus.AdminFinalized ? FlowStatus.Aborted : Status; }
        }

        public Guid TenantId { get; set; }

        public long CorrelativeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid TemplateVersionId { get; set; }

        public TemplateVersion TemplateVersion { get; set; }

        public FlowStatus Status { get; set; }

        public User StarterUser { get; set; }

        public DateTime TimeStarted { get; set; }

        public DateTime? TimeFinished { get; set; }

        public Guid? CurrentStageId { get; set; }

        /// <summary>
        /// The setter replaces the list. A null list makes FindData throw.
        /// </summary>
        public List<FlowData> Data { get { return data; } set { data = value; } }

        public List<FlowRole> Roles { get { return roles; } set { roles = value; } }

        public List<FlowAttachment> Attachments { get { return attachments; } set { attachments = value; } }

        public List<FlowStep> Steps { get { return steps; } set { steps = value; } }

        public FlowData FindData(Guid templateDataId)
        {
            // Data without a TemplateData is skipped. The first match wins, and the result is null
            // when nothing matches.
            return data.Find(d => d.TemplateData != null && d.TemplateData.Id == templateDataId);
        }

        public FlowRole FindRole(Guid templateRoleId)
        {
            return roles.Find(r => r.TemplateRole == templateRoleId);
        }

        public FlowAttachment FindAttachment(string name)
        {
            // Names match case-insensitively, e.g. "Invoice.pdf" finds "INVOICE.PDF". The first
            // match wins.
            return attachments.Find(a => string.Equals(a.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public FlowStep FindLastStepByTemplateStepId(Guid templateStepId)
        {
            // FindLast returns the most recently added step when a template step was run more than
            // once.
            return steps.FindLast(s => s.TemplateStep != null && s.TemplateStep.Id == templateStepId);
        }

        /// <summary>
        /// The step that waits on an event, by the flow step that registered it; null when none.
        /// </summary>
        public object FindEventHandler(Guid flowStepId)
        {
            // Returns a boxed Guid or null, so callers test for null before unboxing.
            return eventHandlers.ContainsKey(flowStepId) ? (object)eventHandlers[flowStepId] : null;
        }

        public void AddEventHandler(Guid flowStepId, Guid templateStepId)
        {
            // The indexer replaces an earlier registration for the same flow step, where Add would
            // throw.
            eventHandlers[flowStepId] = templateStepId;
        }

        public void RemoveEventHandler(Guid flowStepId)
        {
            // Removing a flow step with no registration does nothing.
            eventHandlers.Remove(flowStepId);
        }
    }
}
