/*
 * Web API status check that anyone may call. GetStatus builds a new model set to Ok on each call
 * and never uses the session.
 */
using System.Web.Http;
using Qframework.BusinessLayer.Messages.SecurityMessages;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    using Fennorix.BusinessLayer.Models.Security;
    using Qframework.Common;
  using System.Web.Http;

    public class StatusController : ApiController
	{
		[HttpGet, AllowAnonymous]
		public ServiceStatusModel GetStatus()
		{
			return new ServiceStatusModel()
			{
				ServiceStatus = Fennorix.Common.ServiceStatus.Ok
			};
		}

	}
}
