/*
 * Declares storage access for OrganizationNode objects: filling parents, members, sub-nodes and
 * work-queue permissions, reading log entries and node trees, updating parents and members to
 * notify, writing log entries and history records, and finding restricted child ids. Fill and
 * Update members act on the passed object; members named Get return lists.
 */
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters
{
    /// <summary>
    /// DataAdapter for organization nodes.
    /// </summary>
    public interface IOrganizationNodeDataAdapter : IDataAdapter<OrganizationNode>
    {
        #region ' Interface '
        /// <summary>
        /// Takes an OrganizationMember, not only a node, so any member type with a parent can be
        /// filled.
        /// </summary>
        void FillParentNode(OrganizationMember securityGroup, DataAccessContext context);
        void FillSecurityMembers(OrganizationNode node, SecurityMemberType? memberType, bool getOnlyEnabledMembers, DataAccessContext context);
        void FillSubNodes(OrganizationNode node, DataAccessContext context);
        /// <summary>
        /// The context comes before the recursive flag here, unlike most members where the context
        /// is last.
        /// </summary>
        void FillSubNodes(OrganizationNode node, DataAccessContext context, bool recursive);
        void FillWorkQueuePermissions(OrganizationNode node, DataAccessContext context);

        List<OrganizationNodeLogEntry> GetLogEntries(OrganizationNode organizationNode, DataAccessContext context);
        List<OrganizationNodeLogEntry> GetLogEntriesByUser(User user, DataAccessContext context); 
        List<OrganizationNodeLogEntry> GetLogEntriesWithMember(OrganizationMember member, DataAccessContext context);
        List<OrganizationNode> GetNodesListForTree(NodeChildrenConstraints constraints, DataAccessContext context);
        List<Guid> GetOrganizationNodeChildrenIds(NodeChildrenConstraints constraints, DataAccessContext context);
        /// <summary>
        /// Returns a bool for a given node and entry count, leaving the check itself to the
        /// implementation.
        /// </summary>
        bool IsValidNodeLogEntriesCount(OrganizationNode node, int entriesCount, DataAccessContext context);
        void UpdateParentNode(OrganizationMember persistibleObject, DataAccessContext context);
        void UpdateMembersToNotify(OrganizationNode node, DataAccessContext context);

        /// <summary>
        /// Neither WriteLogEntry overload takes a DataAccessContext, so the implementation must
        /// obtain its own connection.
        /// </summary>
        void WriteLogEntry(string source, string action, Guid userId, Guid nodeId, string ipAddress, string macAddress);
        /// <summary>
        /// Adds an item Guid and name to the basic log entry fields.
        /// </summary>
        void WriteLogEntry(string source, string action, Guid userId, Guid nodeId, string ipAddress, string macAddress, Guid itemId, string itemName);

        /// <summary>
        /// Three CreateHistory overloads differ by second argument: a SecurityRole, a parent node
        /// or a manager SecurityMember.
        /// </summary>
        void CreateHistory(OrganizationNode organizationNode, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context);
        void CreateHistory(OrganizationNode childNode, OrganizationNode parentNode, CrudOperation action, Guid userId, DataAccessContext context);
        void CreateHistory(OrganizationNode organizationNode, SecurityMember manager, CrudOperation action, Guid userId, DataAccessContext context);
        /// <summary>
        /// Filters children by disabled state, work-queue status, a permission name and a user
        /// Guid, returning only ids.
        /// </summary>
        List<Guid> GetNodeChildrenRecursiveRestricted(Guid nodeId, bool includeDisabledNodes, bool onlyWorkQueues, string nodePermission, Guid userId, DataAccessContext context);
        #endregion
    }
}
