/*
 * Overwrites existing template roles in a package from create/update requests, then fully replaces
 * each role's member and restriction rows. Apply processes requests in list order through
 * UpdateTemplateRole. That method finds the role row by Id, copies every scalar field, and then
 * calls the member and restriction helpers. Those helpers delete all current child rows of the
 * role before adding one row per requested item. GetNotifications reports one update notification
 * per request with its Id and Name.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BackEnd.BusinessActions.Operations.TemplateRoles
{
    public class UpdateTemplateRolesOperation : PackageOperationBase
    {
        public UpdateTemplateRolesOperation() { }

        List<CreateUpdateTemplateRoleRequest> templateRoles = new List<CreateUpdateTemplateRoleRequest>();
        public List<CreateUpdateTemplateRoleRequest> TemplateRoles { get => templateRoles; set => templateRoles = value; }

        public override bool Notify => true;

        public override void Apply(PackageRequestResponse package)
        {
            foreach (var item in TemplateRoles)
            {
                UpdateTemplateRole(package, item);
            }
        }

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            return TemplateRoles.ConvertAll<PackageOperationNotificationDto>(item => new UpdateTemplateRoleNotificationDto() { Id = item.Id, Name = item.Name });
        }

        void UpdateTemplateRole(PackageRequestResponse package, CreateUpdateTemplateRoleRequest templateRole)
        {
            // Matches by exact string equality against Guid.ToString(), which is lowercase
            // hyphenated text. A stored Id written in another case or format is not found here,
            // unlike the Guid parsing that the delete operations use.
            var templateRoleRow = package.TemplateRoles.TemplateRole.FirstOrDefault(item => item.Id == templateRole.Id.ToString());

            if (templateRoleRow == null)
            {
                // Requests processed before this one in the Apply loop have already changed their
                // rows, and this method does not undo them.
                throw new ObjectNotFoundException();
            }

            // Every field is replaced rather than merged, so a request must carry the full role
            // state. Null Description, Label and ToolTip become empty strings; Name is copied as
            // given.
            templateRoleRow.IsSystem = templateRole.IsSystem;
            templateRoleRow.IsMultiUser = templateRole.IsMultiUser;
            templateRoleRow.RestrictsMemberSelection = templateRole.RestrictsMemberSelection;
            templateRoleRow.Rule = templateRole.Rule.ToString();
            templateRoleRow.Name = templateRole.Name;
            templateRoleRow.Description = templateRole.Description ?? string.Empty;
            templateRoleRow.Label = templateRole.Label ?? string.Empty;
            templateRoleRow.TabOrder = templateRole.TabOrder;
            templateRoleRow.ToolTip = templateRole.ToolTip ?? string.Empty;

            // Children are handled after the scalar fields, using the same row reference, so the
            // new member and restriction rows attach to this role.
            UpdateTemplateRoleMembers(package, templateRoleRow, templateRole.Members);
            UpdateTemplateRoleRestrictions(package, templateRoleRow, templateRole.Restrictions);
        }

        void UpdateTemplateRoleMembers(PackageRequestResponse package, TemplateRoleMessage.TemplateRoleRow row, List<CreateUpdateTemplateRoleRequest.TemplateRoleMemberRequest> members)
        {
            // Every existing member row is removed first, so the result matches the request
            // exactly. An empty members list leaves the role with no members, and a null list
            // throws at the second loop.
            foreach (var member in row.GetTemplateRoleMemberRows())
            {
                package.TemplateRoles.TemplateRoleMember.RemoveTemplateRoleMemberRow(member);
            }

            // Ids and Type are stored as their ToString text, in the same form that
            // CreateTemplateRolesOperation writes.
            foreach (var memberRequest in members)
            {
                package.TemplateRoles.TemplateRoleMember.AddTemplateRoleMemberRow(memberRequest.Id.ToString(), memberRequest.Type.ToString(), memberRequest.Name ?? string.Empty, memberRequest.Description ?? string.Empty, row);
            }
        }

        void UpdateTemplateRoleRestrictions(PackageRequestResponse package, TemplateRoleMessage.TemplateRoleRow row, List<CreateUpdateTemplateRoleRequest.TemplateRoleMemberRestrictionRequest> restrictions)
        {
            // Same replace-all rule as the members: old restriction rows are dropped, then one row
            // per requested restriction is added.
            foreach (var restrictionRow in row.GetTemplateRoleRestrictionRows())
            {
                package.TemplateRoles.TemplateRoleRestriction.RemoveTemplateRoleRestrictionRow(restrictionRow);
            }

            // Each restriction row stores the SecurityMemberId Guid text and the Rule enum name,
            // and is linked to row.
            foreach (var restriction in restrictions)
            {
                package.TemplateRoles.TemplateRoleRestriction.AddTemplateRoleRestrictionRow(restriction.SecurityMemberId.ToString(), restriction.Rule.ToString(), row);
            }
        }
    }
}
