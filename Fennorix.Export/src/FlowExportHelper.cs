using System.Collections.Generic;
using System.Linq;
using Qframework.Common;
using Fennorix.Export.Messages.Flows;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.Export
{
    /// <summary>
    /// Converts a flow's or task's data, lines, roles and attachments between the export messages
    /// of the public services and the back end's interaction messages. A null list gives an empty one.
    /// </summary>
    public static class FlowExportHelper
    {
        /// <summary>
        /// A null Values array becomes an empty list.
        /// </summary>
        public static List<DataMessageBase> TransformItems(DataMessage[] data)
        {
            return (data ?? new DataMessage[0]).Select(item => new DataMessageBase { DataId = item.DataId, Values = (item.Values ?? new string[0]).ToList() }).ToList();
        }

        public static DataMessage[] TransformItems(List<DataMessageBase> data)
        {
            // Here item.Values must not be null; a null would throw. The other direction maps a
            // null to an empty list.
            return (data ?? new List<DataMessageBase>()).Select(item => new DataMessage { DataId = item.DataId, Values = item.Values.ToArray() }).ToArray();
        }

        public static List<Qframework.BusinessLayer.Messages.Interaction.DataLineMessage> TransformItems(Fennorix.Export.Messages.Flows.DataLineMessage[] lines)
        {
            // Each line's data is converted by the data overload, so null data inside a line also
            // gives an empty list.
            return (lines ?? new Fennorix.Export.Messages.Flows.DataLineMessage[0]).Select(line => new Qframework.BusinessLayer.Messages.Interaction.DataLineMessage { LineBlock = line.LineBlock, Data = TransformItems(line.Data) }).ToList();
        }

        public static Fennorix.Export.Messages.Flows.DataLineMessage[] TransformItems(List<Qframework.BusinessLayer.Messages.Interaction.DataLineMessage> lines)
        {
            return (lines ?? new List<Qframework.BusinessLayer.Messages.Interaction.DataLineMessage>()).Select(line => new Fennorix.Export.Messages.Flows.DataLineMessage { LineBlock = line.LineBlock, Data = TransformItems(line.Data) }).ToArray();
        }

        public static List<RoleMessageBase> TransformItems(RoleMessage[] roles)
        {
            // A member's type becomes three flags. A user member has all three flags false.
            return (roles ?? new RoleMessage[0]).Select(role => new RoleMessageBase
            {
                RoleId = role.Id,
                Name = role.Name,
                Members = (role.Members ?? new TemplateRoleMemberMessage[0]).Select(member => new SimpleSecurityMemberMessage(member.Id, member.Name, member.Description,
                    member.Type == TemplateRoleMemberType.Group, member.Type == TemplateRoleMemberType.OrganizationNode, member.Type == TemplateRoleMemberType.WorkQueue)).ToList()
            }).ToList();
        }

        /// <summary>
        /// Flags are checked in the order WorkQueue, Node, Group, so a member with several flags
        /// set takes the first one. No flags gives User. role.Members must not be null.
        /// </summary>
        public static RoleMessage[] TransformItems(List<RoleMessageBase> roles)
        {
            return (roles ?? new List<RoleMessageBase>()).Select(role => new RoleMessage
            {
                Id = role.RoleId,
                Name = role.Name,
                Members = role.Members.Select(member => new TemplateRoleMemberMessage
                {
                    Id = member.Id,
                    Name = member.Name,
                    Description = member.Description,
                    Type = member.IsWorkQueue ? TemplateRoleMemberType.WorkQueue : member.IsNode ? TemplateRoleMemberType.OrganizationNode : member.IsGroup ? TemplateRoleMemberType.Group : TemplateRoleMemberType.User
                }).ToArray()
            }).ToArray();
        }

        /// <summary>
        /// Fields are copied one by one, and the content is assigned, not cloned.
        /// </summary>
        public static List<AttachmentMessageBase> TransformItems(AttachmentMessage[] attachments)
        {
            return (attachments ?? new AttachmentMessage[0]).Select(item => new AttachmentMessageBase { AttachId = item.AttachId, AttachVersion = item.AttachVersion, Name = item.Name, Content = item.Content }).ToList();
        }

        public static AttachmentMessage[] TransformItems(List<AttachmentMessageBase> attachments)
        {
            return (attachments ?? new List<AttachmentMessageBase>()).Select(item => new AttachmentMessage { AttachId = item.AttachId, AttachVersion = item.AttachVersion, Name = item.Name, Content = item.Content }).ToArray();
        }

        /// <summary>
        /// A task of the back end as the public services give it.
        /// </summary>
        public static TaskMessage TransformItem(Fennorix.BusinessLayer.Messages.Flows.TaskMessage task)
        {
            // This overload and the next one map the same fields in opposite directions, so a
            // field added to one must also be added to the other.
            return new TaskMessage
            {
                FlowId = task.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.FlowStepToId, ResponseKey = task.ResponseKey, Progress = task.Progress,
                TaskName = task.TaskName, TaskDescription = task.TaskDescription, TaskSubject = task.TaskSubject, FlowCorrelativeId = task.FlowCorrelativeId,
                FlowName = task.FlowName, FlowDescription = task.FlowDescription, TemplateId = task.TemplateId, VersionId = task.VersionId,
                TemplateName = task.TemplateName, TemplateDescription = task.TemplateDescription, TemplateVersionName = task.TemplateVersionName,
                TemplateVersionDescription = task.TemplateVersionDescription, Data = TransformItems(task.Data), Lines = TransformItems(task.Lines),
                Roles = TransformItems(task.Roles), Attachments = TransformItems(task.Attachments)
            };
        }

        /// <summary>
        /// A task response of the public services as the back end takes it.
        /// </summary>
        public static Fennorix.BusinessLayer.Messages.Flows.TaskMessage TransformItem(TaskMessage task)
        {
            // Mirror of the overload above, and it must list the same fields.
            return new Fennorix.BusinessLayer.Messages.Flows.TaskMessage
            {
                FlowId = task.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.FlowStepToId, ResponseKey = task.ResponseKey, Progress = task.Progress,
                TaskName = task.TaskName, TaskDescription = task.TaskDescription, TaskSubject = task.TaskSubject, FlowCorrelativeId = task.FlowCorrelativeId,
                FlowName = task.FlowName, FlowDescription = task.FlowDescription, TemplateId = task.TemplateId, VersionId = task.VersionId,
                TemplateName = task.TemplateName, TemplateDescription = task.TemplateDescription, TemplateVersionName = task.TemplateVersionName,
                TemplateVersionDescription = task.TemplateVersionDescription, Data = TransformItems(task.Data), Lines = TransformItems(task.Lines),
                Roles = TransformItems(task.Roles), Attachments = TransformItems(task.Attachments)
            };
        }
    }
}
