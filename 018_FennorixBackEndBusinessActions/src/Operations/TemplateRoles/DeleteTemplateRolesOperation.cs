/*
 * Deletes a chosen set of template roles from a package, together with each role's member and
 * restriction rows, and reports one delete notification per requested id. Apply selects the role
 * rows whose parsed Id is in TemplateRoleIds. It refuses to change anything unless every id
 * matched. For each matched role it then clears members and restrictions before removing the role
 * row itself.
 */
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.EventHub.Dtos.Package.Operations;
using Fennorix.EventHub.Dtos.Package.Operations.TemplateRoles;
using Qframework.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BackEnd.BusinessActions.Operations.TemplateRoles
{
    public class DeleteTemplateRolesOperation : PackageOperationBase
    {
        public DeleteTemplateRolesOperation() { }

        List<Guid> templateRoleIds = new List<Guid>();
        public List<Guid> TemplateRoleIds { get => templateRoleIds; set => templateRoleIds = value; }

        public override bool Notify => true;

        public override void Apply(PackageRequestResponse package)
        {
            var templateRoles = package.TemplateRoles.TemplateRole.Where(d => IsSelectedDatum(d)).ToList();

            // Checked before any removal. For ids A, B and C with only A and C present, 2 != 3
            // throws and no role is touched. A repeated id in TemplateRoleIds also fails this
            // check, and an empty list deletes nothing.
            if (templateRoles.Count() != TemplateRoleIds.Count)
            {
                throw new ObjectNotFoundException();
            }

            TemplateRoleMessage.TemplateRoleRow templateRoleRow = null;

            foreach (var item in templateRoles)
            {
                templateRoleRow = item;

                // Members and restrictions go before the role row, so no child row is left linked
                // to a removed role.
                RemoveMembers(package.TemplateRoles, templateRoleRow);
                RemoveRestrictions(package.TemplateRoles, templateRoleRow);
                package.TemplateRoles.TemplateRole.RemoveTemplateRoleRow(templateRoleRow);
            }
        }

        public override List<PackageOperationNotificationDto> GetNotifications()
        {
            // Built from the requested ids rather than the matched rows. After a successful Apply
            // these are the same set, because any mismatch throws.
            return TemplateRoleIds.ConvertAll<PackageOperationNotificationDto>(item => new DeleteTemplateRoleNotificationDto() { Id = item });
        }

        void RemoveMembers(TemplateRoleMessage package, TemplateRoleMessage.TemplateRoleRow templateRoleDatum)
        {
            foreach (var member in templateRoleDatum.GetTemplateRoleMemberRows())
            {
                package.TemplateRoleMember.RemoveTemplateRoleMemberRow(member);
            }
        }

        void RemoveRestrictions(TemplateRoleMessage package, TemplateRoleMessage.TemplateRoleRow templateRoleDatum)
        {
            foreach (var restriction in templateRoleDatum.GetTemplateRoleRestrictionRows())
            {
                package.TemplateRoleRestriction.RemoveTemplateRoleRestrictionRow(restriction);
            }
        }

        bool IsSelectedDatum(TemplateRoleMessage.TemplateRoleRow item)
        {
            // Parses the stored Id with new Guid, so matching ignores letter case, and a non-GUID
            // Id throws FormatException.
            return TemplateRoleIds.Contains(new Guid(item.Id));
        }
    }
}
