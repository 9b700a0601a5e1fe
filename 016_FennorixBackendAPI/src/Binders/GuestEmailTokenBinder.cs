/*
 * Deserializes the raw request body into a GuestRespondEmailTaskRequest. It then overwrites the
 * request's email, tenant, flow and both step ids with values decoded from the request's own
 * Token, so those five fields come from the token and not from the body. The body is read from the
 * current HttpContext input stream, which is left open and rewound so later readers can read it
 * again.
 */
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common.Security;
using Newtonsoft.Json;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;

namespace Fennorix.Backend.API.Binders
{
	public class GuestEmailTokenBinder : IModelBinder
	{
		public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
		{
			var stream = HttpContext.Current.Request.InputStream;
			// The final argument true leaves the underlying stream open when the reader is
			// disposed, which the rewind below depends on.
			using (var reader = new StreamReader(stream, Encoding.UTF8, true, GetBufferSize(stream), true))
			{
				string body = reader.ReadToEnd();
				var request = JsonConvert.DeserializeObject<GuestRespondEmailTaskRequest>(body);
				var token=new GuestToken(request.Token);
				request.Email = token.Email;
				request.TenantId = token.TenantId;
				request.FlowId = token.FlowId;
				request.FlowStepId = token.FlowStepId;
				request.FlowStepToId = token.FlowStepToId;

				// Rewinding lets code that runs after binding read the body from the start.
				stream.Position = 0;
				bindingContext.Model = request;
				return true;
			}
		}

		/// <summary>
		/// Sizes the reader buffer to the whole body, for example 300 for a 300-byte body. A length
		/// of zero or less falls back to 1024.
		/// </summary>
		private int GetBufferSize(Stream stream)
		{
			var streamLength = stream.Length;
			if (streamLength <= 0)
			{
				return 1024;
			}

			// stream.Length must be int typed
			return (int)System.Math.Min(streamLength, int.MaxValue);
		}
	}
}
