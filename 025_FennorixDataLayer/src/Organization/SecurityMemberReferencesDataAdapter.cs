using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization
{
    /// <summary>
    /// What refers to a security member or a role across the tenant's tables, in portable SQL: the
    /// packages, list items, links, flows and attachments of a member, the permissions of a role or
    /// of the roles that hold a member directly, the logs of the organization, the history of the
    /// permissions and the roles new users are given.
    /// </summary>
    public class SecurityMemberReferencesDataAdapter
    {
        public virtual List<Guid> GetDefaultUserRoles(DataAccessContext context)
        {
            return OrganizationSql.Read("SELECT role_id FROM default_user_role WHERE tenant_id = @tenant", reader => reader.GetGuid(0), context, "tenant", TenantId);
        }

        /// <summary>
        /// Replaces the whole set. An empty list leaves the tenant with no default roles.
        /// </summary>
        public virtual void UpdateDefaultUserRoles(List<Guid> roleIds, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM default_user_role WHERE tenant_id = @tenant", context, "tenant", TenantId);
            foreach (Guid roleId in roleIds)
                OrganizationSql.Execute("INSERT INTO default_user_role (tenant_id, role_id) VALUES (@tenant, @role)", context, "tenant", TenantId, "role", roleId);
        }

        /// <summary>
        /// The roles of a reference read by role (@id is the role) or by member (@id is a member of them).
        /// </summary>
        public const string OfRole = "(@id)", OfMember = "(SELECT role_id FROM security_role_member WHERE user_id = @id)";

        /// <summary>
        /// Flow reads these as columns 0 to 2, so every query using it puts FlowColumns first and
        /// its own columns from index 3.
        /// </summary>
        private const string FlowColumns = "f.id, f.correlative_id, f.name";

        public Guid TenantId { get; set; }

        private List<T> Read<T>(string sql, Func<IDataReader, T> read, Guid id, DataAccessContext context, params object[] more)
        {
            var values = new List<object> { "tenant", TenantId, "id", id };
            values.AddRange(more);
            return OrganizationSql.Read(sql, read, context, values.ToArray());
        }

        private static FlowResponse Flow(IDataReader reader)
        {
            return new FlowResponse { FlowId = reader.GetGuid(0), FlowCorrelativeId = reader.GetInt64(1), FlowName = OrganizationSql.String(reader, 2) };
        }

        public virtual List<PackageOperationReference> GetPackageOperations(string roles, Guid id, DataAccessContext context)
        {
            return Read("SELECT DISTINCT p.id, p.name, o.operation FROM security_role_package_operation o JOIN package p ON p.id = o.package_id " +
                        "WHERE p.tenant_id = @tenant AND o.role_id IN " + roles + " ORDER BY p.name", reader => new PackageOperationReference
            {
                PackageId = reader.GetGuid(0),
                PackageName = reader.GetString(1),
                Operation = (PackageOperation)Enum.Parse(typeof(PackageOperation), reader.GetString(2)),
                AccessLevel = AccessLevel.Allow
            }, id, context);
        }

        /// <summary>
        /// The views, charts or KPIs (kind) the roles are allowed on: id, name, package id and name.
        /// </summary>
        public virtual List<Tuple<Guid, string, Guid, string>> GetListItems(string kind, string roles, Guid id, DataAccessContext context)
        {
            // kind is matched against both item_kind and the permission's object_type. Items
            // without a package stay listed, with package id Guid.Empty and name null.
            return Read("SELECT i.id, i.name, i.package_id, p.name FROM template_list_item i LEFT JOIN package p ON p.id = i.package_id " +
                        "WHERE i.tenant_id = @tenant AND i.item_kind = @kind AND i.id IN (SELECT object_id FROM list_item_permission " +
                        "WHERE tenant_id = @tenant AND object_type = @kind AND role_id IN " + roles + ") ORDER BY i.name",
                reader => Tuple.Create(reader.GetGuid(0), reader.GetString(1), OrganizationSql.Guid(reader, 2), OrganizationSql.String(reader, 3)), id, context, "kind", kind);
        }

        /// <summary>
        /// The links the roles are allowed on (byOwner false), or the member's own links.
        /// </summary>
        public virtual List<PackageLinkMessage> GetLinks(bool byOwner, string roles, Guid id, DataAccessContext context)
        {
            // With byOwner the roles text is not used.
            return Read("SELECT id, name, description, url, target, package_id, owner_id FROM package_link WHERE tenant_id = @tenant AND " +
                        (byOwner ? "owner_id = @id" : "id IN (SELECT object_id FROM list_item_permission WHERE tenant_id = @tenant AND object_type = 'Link' AND role_id IN " + roles + ")") +
                        " ORDER BY name", reader => new PackageLinkMessage
            {
                Id = reader.GetGuid(0),
                Name = reader.GetString(1),
                Description = OrganizationSql.String(reader, 2),
                Url = OrganizationSql.String(reader, 3),
                Target = OrganizationSql.String(reader, 4),
                PackageId = OrganizationSql.Guid(reader, 5),
                Owner = OrganizationSql.Guid(reader, 6)
            }, id, context);
        }

        /// <summary>
        /// The packages whose column (owner_id, created_by, modified_by or checkout_by) is the user.
        /// </summary>
        public virtual List<SimplePackageRequestResponse> GetPackages(string column, Guid id, DataAccessContext context)
        {
            // column is inserted as SQL text and compared with @id.
            return Read("SELECT id, name, description, time_created, time_last_modified FROM package WHERE tenant_id = @tenant AND " + column + " = @id ORDER BY name",
                reader => new SimplePackageRequestResponse(reader.GetGuid(0))
                {
                    Name = reader.GetString(1),
                    Description = OrganizationSql.String(reader, 2),
                    TimeCreated = reader.GetDateTime(3),
                    TimeLastModified = reader.GetDateTime(4)
                }, id, context);
        }

        public virtual List<TemplateRoleReference> GetTemplateRoles(Guid memberId, DataAccessContext context)
        {
            // Inner joins, so a template role whose package row is missing is not listed.
            return Read("SELECT p.id, p.name, r.id, r.name FROM template_role_member m JOIN template_role r ON r.id = m.role_id JOIN package p ON p.id = r.package_id " +
                        "WHERE r.tenant_id = @tenant AND m.member_id = @id ORDER BY p.name, r.name", reader => new TemplateRoleReference
            {
                TemplateId = reader.GetGuid(0),
                TemplateName = reader.GetString(1),
                TemplateRoleId = reader.GetGuid(2),
                TemplateRoleName = reader.GetString(3)
            }, memberId, context);
        }

        public virtual List<PackageLogEntryResponse> GetPackageLogEntries(Guid userId, DataAccessContext context)
        {
            // UserId is the one asked for, not read from the row.
            return Read("SELECT p.id, p.name, l.action_name, l.source, l.comment, l.logged_at FROM package_log l JOIN package p ON p.id = l.package_id " +
                        "WHERE l.tenant_id = @tenant AND l.user_id = @id ORDER BY l.logged_at DESC", reader => new PackageLogEntryResponse
            {
                PackageId = reader.GetGuid(0),
                PackageName = reader.GetString(1),
                ActionName = reader.GetString(2),
                Source = OrganizationSql.String(reader, 3),
                Comment = OrganizationSql.String(reader, 4),
                Time = reader.GetDateTime(5),
                UserId = userId
            }, userId, context);
        }

        /// <summary>
        /// The flows the user started (ended false), or the finished flows whose last response was his.
        /// </summary>
        public virtual List<FlowResponse> GetFlows(bool ended, Guid userId, DataAccessContext context)
        {
            // For ended flows, the last response is the one with the latest time_responded among
            // the flow's answered steps. A finished flow without any answered step compares NULL
            // and is not listed.
            return Read("SELECT " + FlowColumns + " FROM flow f WHERE f.tenant_id = @tenant AND " + (ended
                    ? "f.time_finished IS NOT NULL AND (SELECT t.user_id FROM flow_step_to t WHERE t.flow_id = f.id AND t.time_responded IS NOT NULL ORDER BY t.time_responded DESC LIMIT 1) = @id"
                    : "f.starter_user_id = @id") + " ORDER BY f.correlative_id", Flow, userId, context);
        }

        /// <summary>
        /// The user's responses to his tasks: the entries of the flows' logs that are his.
        /// </summary>
        public virtual List<FlowLogEntryReference> GetFlowLogEntries(Guid userId, DataAccessContext context)
        {
            // Step columns follow FlowColumns at indexes 3 to 5. Unanswered steps are left out.
            return Read("SELECT " + FlowColumns + ", t.id, t.response_key, t.time_responded FROM flow_step_to t JOIN flow f ON f.id = t.flow_id " +
                        "WHERE f.tenant_id = @tenant AND t.user_id = @id AND t.time_responded IS NOT NULL ORDER BY t.time_responded DESC", reader => new FlowLogEntryReference
            {
                Flow = Flow(reader),
                FlowLogEntry = new FlowLogEntryResponse { Id = reader.GetGuid(3), ActionName = OrganizationSql.String(reader, 4), MemberId = userId, TimeStamp = reader.GetDateTime(5) }
            }, userId, context);
        }

        /// <summary>
        /// The attachments the user created, checked out, or gave a later version of (modified).
        /// </summary>
        public virtual List<AttachmentReference> GetAttachments(string which, Guid userId, DataAccessContext context)
        {
            // Any which other than "modified" is used as a column name of flow_attachment;
            // "created_by" gives "a.created_by = @id". Only versions above 1 count as modified, so
            // creating the first version does not.
            string condition = which == "modified" ? "EXISTS (SELECT 1 FROM flow_attachment_version v WHERE v.attachment_id = a.id AND v.version > 1 AND v.created_by = @id)"
                : "a." + which + " = @id";
            return Read("SELECT " + FlowColumns + ", a.id, a.name, a.version FROM flow_attachment a JOIN flow f ON f.id = a.flow_id WHERE f.tenant_id = @tenant AND " + condition +
                        " ORDER BY a.name", reader => new AttachmentReference { Flow = Flow(reader), Id = reader.GetGuid(3), Name = reader.GetString(4), Version = reader.GetInt32(5) }, userId, context);
        }

        public virtual List<FlowRoleReference> GetFlowRoles(Guid memberId, DataAccessContext context)
        {
            // Memberships without a template role stay listed, with id Guid.Empty and name null.
            // DISTINCT merges repeated rows for the same flow and role.
            return Read("SELECT DISTINCT " + FlowColumns + ", r.id, r.name FROM flow_role_member m JOIN flow f ON f.id = m.flow_id " +
                        "LEFT JOIN template_role r ON r.id = m.template_role_id WHERE f.tenant_id = @tenant AND m.member_id = @id ORDER BY f.correlative_id",
                reader => new FlowRoleReference { Flow = Flow(reader), TemplateRoleId = OrganizationSql.Guid(reader, 3), TemplateRoleName = OrganizationSql.String(reader, 4) }, memberId, context);
        }

        public virtual List<FlowStepToReference> GetFlowStepsTo(Guid userId, DataAccessContext context)
        {
            // status is cast to StepStatus without a range check.
            return Read("SELECT " + FlowColumns + ", s.id, t.id, s.name, s.status FROM flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN flow f ON f.id = t.flow_id " +
                        "WHERE f.tenant_id = @tenant AND t.user_id = @id ORDER BY s.time_started", reader => new FlowStepToReference
            {
                Flow = Flow(reader),
                FlowStepId = reader.GetGuid(3),
                FlowStepToId = reader.GetGuid(4),
                StepName = OrganizationSql.String(reader, 5),
                StepStatus = (StepStatus)reader.GetInt32(6)
            }, userId, context);
        }

        /// <summary>
        /// The log of the organization: the entries of a node, group or user (column node_id or member_id),
        /// or those a user made (user_id), newest first.
        /// </summary>
        public virtual List<OrganizationNodeLogEntryResponse> GetNodeLogEntries(string column, Guid id, DataAccessContext context)
        {
            // column is inserted as SQL text. Entries whose node row is gone keep a null name.
            // l.id DESC orders entries with the same time.
            return Read("SELECT l.node_id, n.name, l.action_name, l.member_id, l.member_name, l.logged_at FROM organization_node_log l LEFT JOIN organization_node n ON n.id = l.node_id " +
                        "WHERE l.tenant_id = @tenant AND l." + column + " = @id ORDER BY l.logged_at DESC, l.id DESC", reader => new OrganizationNodeLogEntryResponse
            {
                NodeId = OrganizationSql.Guid(reader, 0),
                NodeName = OrganizationSql.String(reader, 1),
                ActionName = reader.GetString(2),
                MemberId = OrganizationSql.Guid(reader, 3),
                MemberName = OrganizationSql.String(reader, 4),
                TimeStamp = reader.GetDateTime(5)
            }, id, context);
        }

        public virtual void WriteNodeLogEntry(OrganizationNodeLogEntryResponse entry, Guid userId, DataAccessContext context)
        {
            // The time is taken from the entry, whereas CreateHistory stamps the current UTC time.
            OrganizationSql.Execute("INSERT INTO organization_node_log (tenant_id, node_id, action_name, member_id, member_name, user_id, logged_at) " +
                                    "VALUES (@tenant, @node, @action, @member, @memberName, @user, @at)", context, "tenant", TenantId, "node", entry.NodeId, "action", entry.ActionName, "member", entry.MemberId, "memberName", entry.MemberName, "user", userId, "at", entry.TimeStamp);
        }

        /// <summary>
        /// The history of one kind of permission (Role, Node, Package, Tool, Group, Substitute, Manager),
        /// of one item (the node) or of all, newest first.
        /// </summary>
        public virtual List<T> GetHistory<T>(string kind, Guid? itemId, DataAccessContext context) where T : PermissionHistoryResponse, new()
        {
            // Without itemId, every item of the kind is returned, and the Guid.Empty passed for
            // @id goes unused. A modified_by with no matching user gives a null ModifiedBy.
            return Read("SELECT h.changed_at, h.action, u.name, h.role_name, h.member_name, h.item_name, h.operation, h.is_allowed, h.apply_inheritance " +
                        "FROM security_history h LEFT JOIN app_user u ON u.id = h.modified_by WHERE h.tenant_id = @tenant AND h.kind = @kind" +
                        (itemId.HasValue ? " AND h.item_id = @id" : "") + " ORDER BY h.changed_at DESC, h.id DESC", reader => new T
            {
                Date = reader.GetDateTime(0),
                Action = reader.GetString(1),
                ModifiedBy = OrganizationSql.String(reader, 2),
                RoleName = OrganizationSql.String(reader, 3),
                MemberName = OrganizationSql.String(reader, 4),
                ItemName = OrganizationSql.String(reader, 5),
                Operation = OrganizationSql.String(reader, 6),
                IsAllowed = reader.IsDBNull(7) ? (bool?)null : reader.GetBoolean(7),
                ApplyInheritance = reader.IsDBNull(8) ? (bool?)null : reader.GetBoolean(8)
            }, itemId ?? Guid.Empty, context, "kind", kind);
        }

        public virtual void CreateHistory(string kind, Guid? itemId, PermissionHistoryResponse entry, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // The action is stored as the enum's name, and the time as DateTime.UtcNow at write.
            OrganizationSql.Execute("INSERT INTO security_history (tenant_id, kind, item_id, role_name, member_name, item_name, operation, is_allowed, apply_inheritance, action, modified_by, changed_at) " +
                                    "VALUES (@tenant, @kind, @item, @role, @member, @itemName, @operation, @allowed, @inheritance, @action, @user, @at)", context,
                "tenant", TenantId, "kind", kind, "item", itemId, "role", entry.RoleName, "member", entry.MemberName,
                "itemName", entry.ItemName, "operation", entry.Operation, "allowed", entry.IsAllowed,
                "inheritance", entry.ApplyInheritance, "action", action.ToString(), "user", userId, "at", DateTime.UtcNow);
        }
    }
}
