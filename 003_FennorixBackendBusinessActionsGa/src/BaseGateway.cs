/*
 * Holds the ActionId and TenantId that the template gateways hand to their business actions.
 * Initialize must run before any gateway method, because each action property reads ActionId, and
 * the one-argument overload leaves TenantId unchanged.
 */
using System;
using Qframework.BackEnd.BusinessActions.Interfaces;
    
namespace Fennorix.Backend.BusinessActionsGateway
{
    public class BaseGateway : IActionBackEndHandler
    {        
        protected Guid ActionId { get; private set; }
        protected Guid TenantId { get; set; }

        public void Initialize(Guid actionId)
        {
            ActionId = actionId;
        }

        public void Initialize(Guid actionId, Guid tenantId)
        {
            TenantId = tenantId;
            ActionId = actionId;
        }
    }
}
