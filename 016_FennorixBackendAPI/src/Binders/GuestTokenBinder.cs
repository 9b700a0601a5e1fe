/*
 * Binds a GuestToken from the value found under the model name. It first tries the value as a
 * current-format token. If that throws MalformedTokenException, it tries the value as an
 * encrypted, JSON-serialized GuestTaskRequest and copies that request's identifiers into a new
 * token. If neither succeeds, the original exception propagates.
 */
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common.Security;
using Qframework.Common;
using Qframework.Common.Security.Cryptography;
using System.Web.Http.Controllers;
using System.Web.Http.ModelBinding;

namespace Fennorix.Backend.API.Binders
{
	public class GuestTokenBinder : IModelBinder
	{
		public bool BindModel(HttpActionContext actionContext, ModelBindingContext bindingContext)
		{
			var value = bindingContext.ValueProvider.GetValue(bindingContext.ModelName);
			var strToken = value.RawValue as string;

			try
			{
				var token = new GuestToken(strToken);
				bindingContext.Model = token;
				return true;
			}
			catch (MalformedTokenException)
			{
				if (TryParseLegacyRequest<GuestTaskRequest>(strToken, out GuestTaskRequest requestObj))
				{
					bindingContext.Model = GetTokenFromLegacyRequest(requestObj);
					return true;
				}
				// Rethrowing keeps the original MalformedTokenException, not a legacy-parsing
				// error.
				throw;
			}
		}

		/// <summary>
		/// Copies only the tenant, email, flow and two step ids. No other token fields are set.
		/// </summary>
		private static GuestToken GetTokenFromLegacyRequest(GuestTaskRequest request)
		{
			return new GuestToken()
			{
				TenantId = request.TenantId,
				Email = request.Email,
				FlowId=request.FlowId,
				FlowStepId=request.FlowStepId,
				FlowStepToId=request.FlowStepToId
			};
		}

		/// <summary>
		/// Yields false with a default request when decryption produces an empty string, when the
		/// parsed object is not a T, or when parsing throws. Decryption sits outside the try, so
		/// its exceptions are not caught here.
		/// </summary>
		private static bool TryParseLegacyRequest<T>(string token, out T request) where T : IGuestTaskRequest
		{
			var content = EncryptionHelper.DecryptToStringWithKey(token);
			if (string.IsNullOrEmpty(content))
			{
				request = default(T);
				return false;
			}
			
			try
			{
				var obj = GlobalizationHelper.ParseJsonWithInheritance(content, typeof(T));
				// The type check accepts any object assignable to T, including derived types
				// produced by inheritance-aware parsing.
				if (obj is T)
				{
					request = (T)obj;
					return true;
				}
				request = default(T);
				return false;
			}
			catch
			{
				request = default(T);
				return false;
			}
		}
	}


}
