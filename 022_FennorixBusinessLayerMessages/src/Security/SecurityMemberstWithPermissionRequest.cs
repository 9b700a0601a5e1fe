/*
 * Carries a node id, an operation string and a managed-only flag in a session-bound request; each
 * property simply reads or writes its own field.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    [Serializable]
    public class SecurityMemberstWithPermissionRequest : BaseRequestWithSession
    {
        public Guid NodeId
        {
            get { return this.nodeId; }
            set { this.nodeId = value; }
        }
        public string Operation
        {
            get { return this.operation; }
            set { this.operation = value; }
        }
        public bool ManagedOnly
        {
            get { return this.managedOnly; }
            set { this.managedOnly = value; }
        }



        #region Private fields

        /// <summary>
        /// Unset fields keep their defaults: Guid.Empty, a null operation and false.
        /// </summary>
        private Guid nodeId;
        private string operation;
        private bool managedOnly;

        #endregion
    }
}
