using System;
using System.IO;
using System.Net;
using Newtonsoft.Json.Linq;

namespace Qframework.Common
{
	/// <summary>
	/// Design-time helpers for REST services.
	/// </summary>
	public static class RestHelper
	{
		/// <summary>
		/// Reads the document at the URL and tells whether it is a Swagger or OpenAPI description (a
		/// JSON object with a "swagger" or "openapi" member). A failed request throws, so this also
		/// tests that the service can be reached.
		/// </summary>
		public static bool IsSwaggerUrl(string url)
		{
			var request = WebRequest.Create(url);
			request.Credentials = CredentialCache.DefaultCredentials;
			string body;
			using (var response = request.GetResponse())
			using (var reader = new StreamReader(response.GetResponseStream()))
			{
				body = reader.ReadToEnd();
			}

			try
			{
				var document = JToken.Parse(body) as JObject;
				return document != null && (document["swagger"] != null || document["openapi"] != null);
			}
			catch (Newtonsoft.Json.JsonReaderException)
			{
				return false;
			}
		}
	}
}
