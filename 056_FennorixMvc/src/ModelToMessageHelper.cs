/*
 * Turns a list of role models into one `SecurityRoleMessage`. Each role becomes a role row. The
 * role's allowed and denied operations that belong to the given package become operation rows
 * linked to that role row.
 */
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Web.Mvc.Models;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.Mvc
{
    public static class ModelToMessageHelper
    {
        public static SecurityRoleMessage TransformSecurityRole(List<SecurityRoleModel> roles, string packageId)
        {
            var roleMessage = new SecurityRoleMessage();

            foreach (SecurityRoleModel role in roles)
            {
                var roleRow = roleMessage.Role.NewRoleRow();

                // A null description is stored as an empty string.
                roleRow.Description = role.Description ?? "";
                roleRow.RoleId = role.Id.ToString();
                roleRow.Type = role.MemberType.ToString();
                roleRow.Name = role.Name;
                // Every role is written as enabled, whatever the model holds.
                roleRow.IsEnabled = true;

                // The role row is added before any operation row refers to it through `RoleRow`.
                roleMessage.Role.AddRoleRow(roleRow);
                // `Union` merges both lists and drops entries that are equal under the element
                // type's equality, so an operation in both lists yields one row.
                var operations = role.SecurityOperationsAllowed.Union(role.SecurityOperationsDenied);

                foreach (var permission in operations)
                {
                    // Operations for other packages are left out of the message.
                    if (permission.ItemId == packageId)
                    {
                        var operationRow = roleMessage.SecurityOperations.NewSecurityOperationsRow();

                        operationRow.ItemId = permission.ItemId;
                        operationRow.AccessLevel = (ushort)permission.AccessLevel;
                        operationRow.Operation = permission.Operation;
                        operationRow.ApplyInheritance = permission.ApplyInheritance;
                        // Links the operation row to its parent role row.
                        operationRow.RoleRow = roleRow;

                        roleMessage.SecurityOperations.AddSecurityOperationsRow(operationRow);
                    }
                }
            }

            return roleMessage;
        }
    }
}
