/*
 * Input for starting a flow, shaped like FlowMessage but without a starter user, start date, flow
 * Guid or numeric id. Importance, progress, flag, name and description describe the flow. The
 * template and version Guids and texts pick the template, and the data, lines, roles and
 * attachments arrays supply the contents. Each public property only reads and writes its private
 * backing field.
 */
using System;
using Fennorix.Common;
using Fennorix.Export.Messages.Flows;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class NewFlowMessage
    {
		#region Private Members
		/// <summary>
		/// These are backing fields, and no property validates or transforms what it stores.
		/// </summary>
		private FlowImportance _Importance;
        /// <summary>
        /// Progress is a byte, so it can hold 0 to 255, with no further check in this class.
        /// </summary>
        private byte _Progress;
        private string _Flag;
        
        /// <summary>
        /// The name and description are stored exactly as given, with no trimming or length limit
        /// here.
        /// </summary>
        private string _FlowName;
        private string _FlowDescription;
        
        /// <summary>
        /// Both Guids are Guid.Empty unless they are assigned.
        /// </summary>
        private Guid _TemplateId;
        private Guid _VersionId;
        private string _TemplateName;
        private string _TemplateDescription;
        private string _TemplateVersionName;
        private string _TemplateVersionDescription;
        
        /// <summary>
        /// The arrays are null, not empty, until assigned, so readers must check for null before
        /// iterating.
        /// </summary>
        private DataMessage[] _Data;
        private DataLineMessage[] _Lines;
        private RoleMessage[] _Roles;
        private AttachmentMessage[] _Attachments;
		#endregion
		#region Public Properties

		public FlowImportance Importance
		{
			get { return _Importance; }
			set { _Importance = value; }
		}

		public byte Progress
		{
			get { return _Progress; }
			set { _Progress = value; }
		}

        public string Flag
        {
            get { return _Flag; }
            set { _Flag = value; }
        }

        public string FlowName
        {
            get { return _FlowName; }
            set { _FlowName = value; }
        }
        public string FlowDescription
        {
            get { return _FlowDescription; }
            set { _FlowDescription = value; }
        }

        public Guid TemplateId
        {
            get { return _TemplateId; }
            set { _TemplateId = value; }
        }

        public Guid VersionId
        {
            get { return _VersionId; }
            set { _VersionId = value; }
        }

        public string TemplateName
        {
            get { return _TemplateName; }
            set { _TemplateName = value; }
        }

        public string TemplateDescription
        {
            get { return _TemplateDescription; }
            set { _TemplateDescription = value; }
        }

        public string TemplateVersionName
        {
            get { return _TemplateVersionName; }
            set { _TemplateVersionName = value; }
        }

        public string TemplateVersionDescription
        {
            get { return _TemplateVersionDescription; }
            set { _TemplateVersionDescription = value; }
        }


        public DataMessage[] Data
        {

            get { return _Data; }
            set { _Data = value; }
        }

        public DataLineMessage[] Lines
        {
            get { return _Lines; }
            set { _Lines = value; }
        }
        public RoleMessage[] Roles
        {
            get { return _Roles; }
            set { _Roles = value; }
        }
        public AttachmentMessage[] Attachments
        {
            get { return _Attachments; }
            set { _Attachments = value; }
        }
		#endregion
	}
}
