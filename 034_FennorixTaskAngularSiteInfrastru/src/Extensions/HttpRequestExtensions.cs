/*
 * Fluent helpers that add headers to an outgoing HttpRequestMessage and return the same instance
 * for chaining.
 */
using System.Net.Http;
using Microsoft.AspNetCore.Http;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor.Extensions;

public static class HttpRequestExtensions
{
	public static HttpRequestMessage WithHeader(this HttpRequestMessage request, string name, string value)
	{
		request.Headers.Add(name, value);
		return request;
	}

	public static HttpRequestMessage WithCurrentLanguage(
		this HttpRequestMessage request,
		IHttpContextAccessor httpContextAccessor)
	{
		// Does nothing when there is no current HTTP context or the incoming request has no
		// Accept-Language header.
		if (httpContextAccessor.HttpContext != null
		    && httpContextAccessor.HttpContext.Request.Headers.TryGetValue("Accept-Language", out var headerValues))
		{
			// StringValues.ToString joins multiple values with commas, so "en" and "fr" become
			// "en,fr".
			string acceptLanguage = headerValues.ToString();
			request.Headers.Add("Accept-Language", acceptLanguage);
		}

		return request;
	}
}
