using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Mvc
{
    /// <summary>
    /// Turns back-end security messages into the models the sites edit; the reverse of
    /// ModelToMessageHelper.
    /// </summary>
    public static class MessageHelper
    {
        /// <summary>
        /// One model per role row, with the role's operations on the item id sorted into allowed
        /// and denied by their access level; operations on other items are left out.
        /// </summary>
        public static List<SecurityRoleModel> TransformSecurityRole(SecurityRoleMessage message, string id)
        {
            var roles = new List<SecurityRoleModel>();
            // A null message gives an empty list rather than throwing.
            if (message == null)
            {
                return roles;
            }

            foreach (SecurityRoleMessage.RoleRow roleRow in message.Role.Rows)
            {
                var role = new SecurityRoleModel
                {
                    Id = new Guid(roleRow.RoleId),
                    Name = roleRow.Name,
                    Description = roleRow.Description,
                    MemberType = GlobalizationHelper.ParseEnum<SecurityRoleType>(roleRow.Type)
                };

                foreach (SecurityRoleMessage.SecurityOperationsRow operationRow in message.SecurityOperations.Rows)
                {
                    // Role ids and item ids are compared as exact strings. Callers passing
                    // string.Empty keep only operations whose item id is empty.
                    if (operationRow.RoleId != roleRow.RoleId || operationRow.ItemId != id)
                    {
                        continue;
                    }

                    var operation = new SecurityOperationModel
                    {
                        ItemId = operationRow.ItemId,
                        Operation = operationRow.Operation,
                        AccessLevel = (AccessLevel)operationRow.AccessLevel,
                        ApplyInheritance = operationRow.ApplyInheritance
                    };
                    (operation.AccessLevel == AccessLevel.Deny ? role.SecurityOperationsDenied : role.SecurityOperationsAllowed).Add(operation);
                }

                roles.Add(role);
            }

            return roles;
        }

        public static List<SimpleSecurityRoleModel> TransformSimpleSecurityRoles(List<SimpleSecurityRoleMessage> roles)
        {
            return roles.Select(role => new SimpleSecurityRoleModel
            {
                Id = role.Id,
                Name = role.Name,
                Description = role.Description,
                MemberType = role.RoleType
            }).ToList();
        }
    }
}
