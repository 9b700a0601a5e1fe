using System;
using Fennorix.DataLayer.Welsato;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapter of the Welsato store: procedures, actuation templates and their versions.
    /// </summary>
    public partial class DataAdapterFactory
    {
        public WelsatoDataAdapter GetWelsatoDataAdapter(Guid tenantId)
        {
            return new WelsatoDataAdapter { TenantId = tenantId };
        }
    }
}
