using System;
using System.Web.Http;
using Fennorix.Common;

namespace Fennorix.API.Common
{
    /// <summary>
    /// Base of the API's controllers: ActionId is the id of the request's pipeline variables, which
    /// the ActionHandler opens and the filters fill, and which the business actions are made with.
    /// </summary>
    public abstract class BaseController : ApiController
    {
        protected Guid ActionId
        {
            get { return (Guid)Request.Properties[ActionConstants.BusinessActionPipelineVariablesKey]; }
        }
    }
}
