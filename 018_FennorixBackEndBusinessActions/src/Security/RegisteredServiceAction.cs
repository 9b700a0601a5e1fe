using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The services registered with the installation (table registered_service), which the system
    /// administrator's services status list shows.
    /// </summary>
    public class RegisteredServiceAction : BaseActionWithSession
    {
        public RegisteredServiceAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        public List<ServiceInfoModel> GetRegisteredServices()
        {
            // The adapter is fetched without TenantId, so every tenant's session sees the same
            // installation-wide list; the rows are copied into models and materialized before
            // returning.
            return DataAdapterFactory.Instance.GetRegisteredServiceDataAdapter().GetAll().Select(s => new ServiceInfoModel
            {
                Id = s.Id, Service = s.Service, Namespace = s.Namespace, ServerLocation = s.ServerLocation, ConnectionPort = s.ConnectionPort, Protocol = s.Protocol, Path = s.Path
            }).ToList();
        }
    }
}
