/*
 * Converts between the client's role and member objects and the row-based message types used for
 * transport. Outgoing roles become one role row each plus one operation row per operation, linked
 * to that role row, with roles flagged for deletion left in the message as deleted rows. Incoming
 * role rows are rebuilt into roles and operations, and each operation's modified flag is cleared,
 * so a freshly read role reports no changes. Members are only read in, either from a member
 * message's rows or from a single user response.
 */
using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common;

namespace Fennorix.Client.SecurityServices.BusinessLayer
{
    public static class Transformer
    {
        /// <summary>
        /// Builds one message holding every given role, in list order, with each operation row tied
        /// to its parent role row.
        /// </summary>
        public static SecurityRoleMessage TransformItem(List<SecurityRole> securityRoles)
        {
            var securityRoleMessage = new SecurityRoleMessage();

            foreach (var securityRole in securityRoles)
            {
                var roleRow = securityRoleMessage.Role.NewRoleRow();

                FillRoleRow(securityRole, roleRow);

                securityRoleMessage.Role.AddRoleRow(roleRow);

                foreach (var securityOperation in securityRole.SecurityOperations)
                {
                    var operationRow = securityRoleMessage.SecurityOperations.NewSecurityOperationsRow();

                    FillOperationRow(securityOperation, operationRow);

                    // Setting the parent before adding the row makes GetSecurityOperationsRows
                    // return it for this role later.
                    operationRow.RoleRow = roleRow;

                    securityRoleMessage.SecurityOperations.AddSecurityOperationsRow(operationRow);
                }

                // Delete is called only after the row and its children are added and accepted, so the row stays
                // in the message marked as deleted rather than being dropped as a newly added row.
                if (securityRole.DeleteInBackend)
                {
                    // Child rows are accepted first, so none of this role's rows stays in the
                    // added state when the role row is deleted.
                    foreach (var childRow in roleRow.GetSecurityOperationsRows())
                    {
                        childRow.AcceptChanges();
                    }

                    roleRow.AcceptChanges();
                    roleRow.Delete();
                }
            }

            return securityRoleMessage;
        }

        /// <summary>
        /// An empty role table gives an empty list.
        /// </summary>
        public static List<SecurityRole> TransformItem(SecurityRoleMessage securityRoleMessage)
        {
            var securityRoles = new List<SecurityRole>();

            foreach (SecurityRoleMessage.RoleRow roleRow in securityRoleMessage.Role.Rows)
            {
                securityRoles.Add(TransformItem(roleRow));
            }

            return securityRoles;
        }

        private static SecurityRole TransformItem(SecurityRoleMessage.RoleRow roleRow)
        {
            // new Guid throws FormatException if RoleId is not a valid Guid string; assigning
            // SecurityOperations here also fixes the role's baseline operation count.
            var result = new SecurityRole
                         {
                             Id = new Guid(roleRow.RoleId),
                             Description = roleRow.Description,
                             IsEnabled = roleRow.IsEnabled,
                             Name = roleRow.Name,
                             SecurityOperations = GetSecurityOperations(roleRow),
                             Type = GlobalizationHelper.ParseEnum<SecurityRoleType>(roleRow.Type)
                         };

            return result;
        }

        /// <summary>
        /// ExtendedProperties is not filled from the row, so it stays the empty dictionary from the
        /// constructor.
        /// </summary>
        private static SecurityMember TransformItem(SecurityMemberMessage.SecurityMemberRow memberRow)
        {
            var result = new SecurityMember
            {
                Id = new Guid(memberRow.MemberId)
                ,
                Description = memberRow.Description
                ,
                Name = memberRow.Name
                ,
                Email = memberRow.Email
            };

            return result;
        }

        /// <summary>
        /// Each setter below marks the operation modified, so FinishedLoading must come after all
        /// four or the role would look changed right after loading.
        /// </summary>
        private static List<SecurityOperation> GetSecurityOperations(SecurityRoleMessage.RoleRow roleRow)
        {
            var result = new List<SecurityOperation>();

            foreach (SecurityRoleMessage.SecurityOperationsRow securityOperationRow in roleRow.GetSecurityOperationsRows())
            {
                var securityOperation = new SecurityOperation();

                securityOperation.AccessLevel = securityOperationRow.AccessLevel;
                securityOperation.ApplyInheritance = securityOperationRow.ApplyInheritance;
                securityOperation.ItemId = securityOperationRow.ItemId;
                securityOperation.Operation = securityOperationRow.Operation;

                securityOperation.FinishedLoading();

                result.Add(securityOperation);
            }

            return result;
        }

        /// <summary>
        /// Extended properties are not filled here either, so the result carries an empty
        /// dictionary.
        /// </summary>
        public static SecurityMember TransformItem(UserRequestResponse item) {
            return new SecurityMember {
                Id = item.UserId 
                , Name = item.Name 
                , Description = item.Description 
                , Email = item.Email 
            };
        }

        /// <summary>
        /// Returns members in row order; an empty member table gives an empty list.
        /// </summary>
        public static List<SecurityMember> TransformItems(SecurityMemberMessage securityMemberMessage) {
            List<SecurityMember> result = new List<SecurityMember>();
            foreach (SecurityMemberMessage.SecurityMemberRow row in securityMemberMessage.SecurityMember.Rows) {
                result.Add(TransformItem(row));
            }

            return result;
        }

        private static void FillRoleRow(SecurityRole securityRole, SecurityRoleMessage.RoleRow roleRow)
        {
            // Guid.ToString gives the 36-character hyphenated form, which new Guid parses back
            // when the message is read.
            roleRow.RoleId = securityRole.Id.ToString();
            roleRow.Description = securityRole.Description;
            roleRow.IsEnabled = securityRole.IsEnabled;
            roleRow.Name = securityRole.Name;
            // The enum's member name is written as text and parsed back into SecurityRoleType when
            // the role is read.
            roleRow.Type = securityRole.Type.ToString();
        }

        /// <summary>
        /// Copies the four serialized fields; the modified flag has no column and is not sent.
        /// </summary>
        private static void FillOperationRow(SecurityOperation securityOperation, SecurityRoleMessage.SecurityOperationsRow operationRoleRow)
        {
            operationRoleRow.AccessLevel = securityOperation.AccessLevel;
            operationRoleRow.ApplyInheritance = securityOperation.ApplyInheritance;
            operationRoleRow.ItemId = securityOperation.ItemId;
            operationRoleRow.Operation = securityOperation.Operation;
        }
    }
}
