/*
 * Carries everything needed to render one flow task: ids for the form, version, flow and steps,
 * the task's name, subject and read-only flag, and its data, roles, comments, scope and response
 * configuration.
 */
using Fennorix.Angular.Messages.Flow;
using Fennorix.BusinessLayer.Messages.Qform.Flow;
using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    [Serializable()]
    public class TaskRenderInfoResponse
    {
        public TaskRenderInfoResponse()
        {
        }

        public Guid Id { get; set; }

        public Guid? CustomFormId { get; set; }
        public Guid VersionId { get; set; }

        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }
        
        public Guid TemplateStepId { get; set; }

        /// <summary>
        /// Read-only alias of FlowStepId, so TaskId and FlowStepId always hold the same value; set
        /// FlowStepId to change it.
        /// </summary>
        public Guid TaskId
        {
            get { return this.FlowStepId; }
        }

        public Guid TaskToId
        {
            get { return this.FlowStepToId; }
        }

        public string TaskName { get; set; }
        public string Subject { get; set; }
        public bool IsReadOnly { get; set; }

        /// <summary>
        /// The three lists start empty, so they read as empty rather than null unless a caller
        /// assigns null.
        /// </summary>
        public List<FlowDataResponse> FlowDatas { get; set; } = new List<FlowDataResponse>();
        public List<FlowRoleResponse> FlowRoles { get; set; } = new List<FlowRoleResponse>();
        public List<FlowCommentResponse> Comments { get; set; } = new List<FlowCommentResponse>();

        public ScopeResponse Scope { get; set; }
        public ResponsesConfigurationResponse ResponsesConfiguration { get; set; }
    }
}
