using System.Collections.Generic;
using Fennorix.BusinessLayer.Security;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security
{
    /// <summary>
    /// Data-access contract for registered services.
    /// </summary>
    public interface IRegisteredServiceDataAdapter:IDataAdapter<ServiceInfo>
    {
        /// <summary>
        /// retorna todos los servicios registrados de la base de datos
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<ServiceInfo> GetAll();

        /// <summary>
        /// Retorna los servicios registrados para un namespace
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<ServiceInfo> GetByNamespace(string namespaceName, DataAccessContext context);
    }
}
