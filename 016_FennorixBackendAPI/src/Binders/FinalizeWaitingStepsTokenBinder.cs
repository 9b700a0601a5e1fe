/*
 * Turns the JSON request body into a FinalizeWaitingStepsToken built from its "Token" property. It
 * reports false instead of throwing when the body is empty, the property is missing or empty, or
 * parsing or token construction fails.
 */
using Newtonsoft.Json.Linq;
using Fennorix.Common.Security;
using System.Net.Http;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;

namespace Fennorix.Backend.API.Binders
{
	public class FinalizeWaitingStepsTokenBinder : IModelBinder
	{
		public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
		{
			// Reads the whole body synchronously by blocking on the async read.
			var requestContent = actionContext.Request.Content.ReadAsStringAsync().Result;
			if (string.IsNullOrEmpty(requestContent))
			{
				return false;
			}
			try
			{
				JObject jsonContent = JObject.Parse(requestContent);
				var tokenString = (string)jsonContent["Token"];
				if (string.IsNullOrEmpty(tokenString))
				{
					return false;
				}
				var token = new FinalizeWaitingStepsToken(tokenString);
				bindingContext.Model = token;
				return true;
			}
			catch
			{
				// Any exception, from malformed JSON or from the token constructor, ends in a
				// failed bind with no model set.
				return false;
			}
		}

	}
}
