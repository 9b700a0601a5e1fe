/*
 * Provides a static, parameterless Register method whose body performs no configuration.
 */
using System.Web.Http;
using WebActivatorEx;
using Fennorix.Backend.API;
using Newtonsoft.Json.Converters;
using System.Net.Http;
using System.Web.Http.Description;

namespace Fennorix.Backend.API
{
	public class SwaggerConfig
	{
		public static void Register()
		{
			
		}
	}
}
