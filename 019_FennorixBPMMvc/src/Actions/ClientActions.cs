using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The lookups the designer's client panels make by id.
    /// </summary>
    public class ClientActions : BPMActions
    {
        private static readonly Lazy<ClientActions> instance = new Lazy<ClientActions>(() => new ClientActions());

        public static ClientActions Instance => instance.Value;

        /// <summary>
        /// The integration components of the catalog with the given ids.
        /// </summary>
        public async Task<List<IntegrationComponentDescriptorModel>> GetIntegrationComponentDescriptorByIds(List<Guid> ids)
        {
            return (await IntegrationActions.Instance.GetIntegrationComponentClasses()).FindAll(c => ids.Contains(c.Id));
        }
    }
}
