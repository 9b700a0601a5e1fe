/*
 * Serializable container of twenty list properties that group reference messages by category.
 * Several lists use the reference types defined beside it, and AttachmentReference serves three of
 * them. No list has an initializer, so each one is null until it is assigned and readers must
 * check for null before iterating.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;
    using System.Collections.Generic;

    using Fennorix.BusinessLayer.Messages.Flows;
    using Fennorix.BusinessLayer.Messages.Templates;
    using Qframework.BusinessLayer.Messages.Security;

    [Serializable]
    public class SecurityMemberReferences
    {
        public List<TemplateRoleReference> TemplateRoles { get; set; }

        /// <summary>
        /// Groups, ManagedMembers and SubstitutedUsers share the SimpleSecurityMemberMessage
        /// element type, so only the property tells them apart.
        /// </summary>
        public List<SimpleSecurityMemberMessage> Groups { get; set; }

        /// <summary>
        /// StartedFlows and EndedFlows hold bare FlowResponse items, unlike the reference types
        /// that wrap one.
        /// </summary>
        public List<FlowResponse> StartedFlows { get; set; }

        public List<FlowResponse> EndedFlows { get; set; }

        public List<AttachmentReference> CreatedAttachments { get; set; }

        public List<AttachmentReference> ModifiedAttachments { get; set; }

        public List<AttachmentReference> CheckedOutAttachments { get; set; }

        public List<FlowLogEntryReference> FlowLogEntries { get; set; }

        public List<FlowRoleReference> FlowRoles { get; set; }

        public List<FlowStepToReference> FlowStepsTo { get; set; }

        public List<FlowStepActionToReference> FlowStepActionsTo { get; set; }

        /// <summary>
        /// OwnedLinks and LinksWithPermission both hold PackageLinkMessage items.
        /// </summary>
        public List<PackageLinkMessage> OwnedLinks { get; set; }

        public List<OrganizationNodeLogEntryResponse> NodeLogEntries { get; set; }

        public List<SimpleSecurityMemberMessage> ManagedMembers { get; set; }

        public List<SimpleSecurityMemberMessage> SubstitutedUsers { get; set; }

        public List<PackageLinkMessage> LinksWithPermission { get; set; }

        public List<OrganizationNodeOperationReference> NodeOperations { get; set; }

        public List<PackageOperationReference> PackageOperations { get; set; }

        public List<ToolOperationReference> ToolOperations { get; set; }

        public List<TemplateViewReference> TemplateViews { get; set; }
    }
}
