/*
 * Bundles a role message, a list of operation names and a node id into a session-bound request
 * that also implements IOrganizationNodeRequest; properties pass straight through to their fields.
 */
using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Security
{
    [Serializable]
    public class SecurityOrganizationNodeOperationRequest : BaseRequestWithSession, IOrganizationNodeRequest

    {
        public SecurityRoleMessage Roles
        {
            get { return this.roles; }
            set { this.roles = value; }
        }

        public List<string> Operations
        {
            get { return this.operations; }
            set { this.operations = value; }
        }



        public Guid NodeId
        {
            get { return this.nodeId; }
            set { this.nodeId = value; }
        }

        #region Private fields

        /// <summary>
        /// No constructor sets these, so a new request holds null roles, a null operations list and
        /// Guid.Empty until assigned.
        /// </summary>
        private SecurityRoleMessage roles;
        private List<string> operations;
        private Guid nodeId;

        #endregion
    }
}
