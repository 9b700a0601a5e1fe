/*
 * Base class for back-end actions that records the pipeline call id and, optionally, a tenant id.
 * Derived classes read ActionGuid and TenantId only after an Initialize overload has run, either
 * directly or through the constructor taking an id.
 */
using System;
using Qframework.BackEnd.BusinessActions.Interfaces;

namespace Qframework.BackEnd.BusinessActions
{
    public abstract class BaseAction : IActionBackEndHandler
    {
        private Guid _actionGuid;
        private Guid _tenantId;

        protected BaseAction()
        {
        }

        /// <summary>
        /// Initializes the action for the pipeline call identified by actionId.
        /// </summary>
        protected BaseAction(Guid actionId)
        {
            // This calls the virtual overload, so a derived override runs here, before the derived
            // constructor body.
            Initialize(actionId);
        }

        /// <inheritdoc/>
        public virtual void Initialize(Guid actionId)
        {
            SetActionGuid(actionId);
        }

        /// <inheritdoc/>
        public virtual void Initialize(Guid actionId, Guid tenantId)
        {
            SetActionGuid(actionId);
            TenantId = tenantId;
        }

        protected Guid ActionGuid => _actionGuid;

        private void SetActionGuid(Guid actionId)
        {
            _actionGuid = actionId;
        }

        protected Guid TenantId { get => _tenantId; set => _tenantId = value; }
    }
}
