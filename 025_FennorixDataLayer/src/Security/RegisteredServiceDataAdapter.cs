using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.DataLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Security
{
    /// <summary>
    /// The services registered with the installation in portable SQL.
    /// </summary>
    public class RegisteredServiceDataAdapter : GenericDataAdapter<ServiceInfo>, IRegisteredServiceDataAdapter
    {
        /// <summary>
        /// The column order must match the indexes ReadService reads, from 0 to 6.
        /// </summary>
        private const string ServiceColumns = "SELECT id, service, namespace, server_location, connection_port, protocol, path FROM registered_service";

        protected override void FillImplementation(ServiceInfo persistibleObject, DataAccessContext context)
        {
            // Find(s => true) takes the first row, or null when there is none. No row means
            // ObjectNotFoundException.
            ServiceInfo service = OrganizationSql.Read(ServiceColumns + " WHERE id = @id", ReadService, context, "id", persistibleObject.Id).Find(s => true)
                ?? throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.Service = service.Service;
            persistibleObject.Namespace = service.Namespace;
            persistibleObject.ServerLocation = service.ServerLocation;
            persistibleObject.ConnectionPort = service.ConnectionPort;
            persistibleObject.Protocol = service.Protocol;
            persistibleObject.Path = service.Path;
        }

        protected override void DropImplementation(ServiceInfo persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM registered_service WHERE id = @id", context, "id", persistibleObject.Id);
        }

        public virtual List<ServiceInfo> GetAll()
        {
            // GetAll opens its own context and disposes it on return. Read has already built the
            // list by then.
            using (var context = new DataAccessContext())
            {
                return OrganizationSql.Read(ServiceColumns + " ORDER BY service", ReadService, context);
            }
        }

        public virtual List<ServiceInfo> GetByNamespace(string namespaceName, DataAccessContext context)
        {
            return OrganizationSql.Read(ServiceColumns + " WHERE namespace = @namespace ORDER BY service", ReadService, context, "namespace", namespaceName);
        }

        private static ServiceInfo ReadService(IDataReader reader)
        {
            // Service and ServerLocation go through GetString, which does not accept a null
            // column.
            return new ServiceInfo
            {
                Id = reader.GetGuid(0),
                Service = reader.GetString(1),
                Namespace = OrganizationSql.String(reader, 2),
                ServerLocation = reader.GetString(3),
                ConnectionPort = reader.GetInt32(4),
                Protocol = GlobalizationHelper.ParseEnum<ConnectionProtocol>(reader.GetString(5)),
                Path = OrganizationSql.String(reader, 6)
            };
        }
    }
}
