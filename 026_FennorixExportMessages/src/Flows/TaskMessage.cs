/*
 * Gathers into one serializable record what is exported about a task: its step identifiers, key,
 * progress and texts, the flow it belongs to, the template and version it came from, and its data,
 * lines, roles and attachments. Every property is a plain pass-through to a private field, so
 * unset Guid fields read as Guid.Empty, unset numbers as zero, and unset strings and arrays as
 * null. Under binary serialization the private field names, not the property names, identify each
 * value, so renaming a field stops data written under the old name from being read back.
 */
using System;

namespace Fennorix.Export.Messages.Flows
{
    [Serializable]
    [System.CLSCompliant(true)]
    public class TaskMessage
    {
        public Guid FlowStepId
        {
            get { return flowStepId; }
            set { flowStepId = value; }
        }
        private Guid flowStepId;
        public Guid FlowStepToId
        {
            get { return flowStepToId; }
            set { flowStepToId = value; }
        }
        private Guid flowStepToId;
        public string ResponseKey
        {
            get { return responseKey; }
            set { responseKey = value; }
        }
        private string responseKey;
        /// <summary>
        /// A byte holds 0 to 255 and the setter does no range check; a caller converting an int
        /// must cast, and an unchecked cast wraps, so (byte)300 stores 44.
        /// </summary>
        public byte Progress
        {
            get { return progress; }
            set { progress = value; }
        }
        private byte progress;
        public string TaskName
        {
            get { return taskName; }
            set { taskName = value; }
        }
        private string taskName;
        public string TaskDescription
        {
            get { return taskDescription; }
            set { taskDescription = value; }
        }
        private string taskDescription;
        public string TaskSubject
        {
            get { return taskSubject; }
            set { taskSubject = value; }
        }
        private string taskSubject;
        public Guid FlowId
        {
            get { return flowId; }
            set { flowId = value; }
        }
        private Guid flowId;
        /// <summary>
        /// A 64-bit number kept apart from FlowId; nothing here derives one from the other.
        /// </summary>
        public long FlowCorrelativeId
        {
            get { return flowCorrelativeId; }
            set { flowCorrelativeId = value; }
        }
        private long flowCorrelativeId;
        public string FlowName
        {
            get { return flowName; }
            set { flowName = value; }
        }
        private string flowName;
        public string FlowDescription
        {
            get { return flowDescription; }
            set { flowDescription = value; }
        }
        private string flowDescription;
        public Guid TemplateId
        {
            get { return templateId; }
            set { templateId = value; }
        }
        private Guid templateId;
        public Guid VersionId
        {
            get { return versionId; }
            set { versionId = value; }
        }
        private Guid versionId;
        public string TemplateName
        {
            get { return templateName; }
            set { templateName = value; }
        }
        private string templateName;
        public string TemplateDescription
        {
            get { return templateDescription; }
            set { templateDescription = value; }
        }
        private string templateDescription;
        public string TemplateVersionName
        {
            get { return templateVersionName; }
            set { templateVersionName = value; }
        }
        private string templateVersionName;
        public string TemplateVersionDescription
        {
            get { return templateVersionDescription; }
            set { templateVersionDescription = value; }
        }
        private string templateVersionDescription;
        /// <summary>
        /// Data holds the task's top-level entries, while each DataLineMessage in Lines carries its
        /// own DataMessage array plus a LineBlock string.
        /// </summary>
        public DataMessage[] Data
        {
            get { return data; }
            set { data = value; }
        }
        private DataMessage[] data;
        public DataLineMessage[] Lines
        {
            get { return lines; }
            set { lines = value; }
        }
        private DataLineMessage[] lines;
        public RoleMessage[] Roles
        {
            get { return roles; }
            set { roles = value; }
        }
        private RoleMessage[] roles;
        /// <summary>
        /// Setting or reading this property does not copy the attachments or their bytes; the same
        /// array is stored and handed back.
        /// </summary>
        public AttachmentMessage[] Attachments
        {
            get { return attachments; }
            set { attachments = value; }
        }
        private AttachmentMessage[] attachments;
    }
}
