/*
 * Adds new template roles to a package's template role tables: one role row per request, plus
 * member and restriction rows linked to that role row. Apply hands each request to
 * CreateTemplateRole in list order. GetNotifications returns one create notification per request,
 * carrying the request's Id and Name, whether or not Apply has run.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles;
using System;
using System.Collections.Generic;

namespace Fennorix.BackEnd.BusinessActions.Operations.TemplateRoles
{
    public class CreateTemplateRolesOperation : PackageOperationBase
    {
        public CreateTemplateRolesOperation() { }

        List<CreateUpdateTemplateRoleRequest> templateRoles = new List<CreateUpdateTemplateRoleRequest>();
        public List<CreateUpdateTemplateRoleRequest> TemplateRoles { get => templateRoles; set => templateRoles = value; }

        public override bool Notify => true;

        public override void Apply(PackageRequestResponse package)
        {
            foreach (var item in TemplateRoles)
            {
                CreateTemplateRole(package, item);
            }
        }

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            return TemplateRoles.ConvertAll<PackageOperationNotificationDto>(item => new CreateTemplateRoleNotificationDto() { Id = item.Id, Name = item.Name });
        }

        public void CreateTemplateRole(PackageRequestResponse package, CreateUpdateTemplateRoleRequest templateRole)
        {
            var templateRolesTable = package.TemplateRoles.TemplateRole;
            var id = templateRole.Id;

            // Guids are stored as their ToString text and Rule as its enum name. Null Description,
            // Label and ToolTip become empty strings, while Name is passed through as given.
            var row = templateRolesTable.AddTemplateRoleRow(id.ToString(), templateRole.IsSystem, templateRole.IsMultiUser, templateRole.RestrictsMemberSelection, templateRole.Rule.ToString(), templateRole.Name, templateRole.Description ?? string.Empty, templateRole.Label ?? string.Empty, templateRole.TabOrder, templateRole.ToolTip ?? string.Empty);

            var templateRoleRow = row;

            // Members and Restrictions are iterated directly, so both must be non-null lists.
            // Empty lists give a role with no member or restriction rows.
            foreach (var member in templateRole.Members)
            {
                var memberTable = package.TemplateRoles.TemplateRoleMember;
                id = member.Id;

                // Passing templateRoleRow as the last argument ties this member row to the role
                // row added above rather than to any other role.
                memberTable.AddTemplateRoleMemberRow(id.ToString(), member.Type.ToString(), member.Name ?? string.Empty, member.Description ?? string.Empty, templateRoleRow);
            }

            foreach (var memberRestriction in templateRole.Restrictions)
            {
                var restrictionTable = package.TemplateRoles.TemplateRoleRestriction;
                // id is reused for each child. Here it holds the restriction's SecurityMemberId,
                // not a row id of its own.
                id = memberRestriction.SecurityMemberId;

                restrictionTable.AddTemplateRoleRestrictionRow(id.ToString(), memberRestriction.Rule.ToString(), templateRoleRow);
            }
        }
    }
}
