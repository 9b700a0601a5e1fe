using System.Web.Http;
using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Common;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The organization administrator's home indicator of the licences, which asks with no product.
    /// </summary>
    public partial class GARVAVIKController
    {
        /// <summary>
        /// The user licences left in the tenant's licence store, of every product (0 with no verified licence).
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.Read)]
        public int GetEnabledLicenseCount()
        {
            return new LicenseActions(this.ActionId).GetAvailableLicenses(System.Guid.Empty);
        }
    }
}
