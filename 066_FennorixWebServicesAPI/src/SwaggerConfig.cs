/*
 * Sets up Swagger for the Web API: one v1 document over http and https, XML comments read from the
 * bin folder, schema ids taken from full type names, and an Authorization header key for bearer
 * tokens. A private document filter describes the /Token POST by hand, because Startup serves that
 * path from OAuth middleware and not from a controller. The Swagger UI, with an embedded
 * stylesheet, is added only when the EnableSwaggerUI setting allows it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http.Headers;
using System.Web.Http;
using Swagger.Net.Application;
using Qframework.Common;
using System.Configuration;
using System.Reflection;
using System.IO;
using Swagger.Net;
namespace Fennorix.Web.ServicesAPI
{
    public class SwaggerConfig
    {

        public static void Register(HttpConfiguration httpConfig)
        {
            var thisAssembly = typeof(SwaggerConfig).Assembly;

            var config = httpConfig
                .EnableSwagger(c =>
                    {
                        c.SingleApiVersion("v1", "Fennorix.Web.ServicesAPI");
                        c.Schemes(new string[] { "http", "https" });
                        // The comments file path is the app base directory, then bin, then the
                        // executing assembly's simple name with an .xml extension.
                        var basePath = AppDomain.CurrentDomain.BaseDirectory + "\\bin\\";
                        var xmlPath = Assembly.GetExecutingAssembly().GetName().Name + ".xml";
                        var xmlCommentsPath = System.IO.Path.Combine(basePath, xmlPath);
                        c.IncludeXmlComments(xmlCommentsPath);
                        // Using full type names keeps schema ids distinct when two namespaces
                        // share a class name.
                        c.SchemaId(t => t.FullName);
                        c.DocumentFilter<AuthTokenOperation>();
                        c.ApiKey("Authorization", "header", "Filling bearer token here", null);

                    })
                    ;
            if (DisplaySwaggerUI())
            {
                config.EnableSwaggerUi(c =>
                    {
                        // The stylesheet is an embedded resource, found in this assembly by its
                        // manifest name.
                        c.InjectStylesheet(thisAssembly, "Fennorix.Web.ServicesAPI.Content.fennorix-swagger-styles.css", "screen");
                    });
            }
        }

        /// <summary>
        /// Reads EnableSwaggerUI and passes false as the fallback value to the parsing helper.
        /// </summary>
        private static bool DisplaySwaggerUI()
        {
            return GlobalizationHelper.TryParseBoolean(
                                ConfigurationManager.AppSettings["EnableSwaggerUI"],
                                false);
        }

        private class AuthTokenOperation : IDocumentFilter
        {
            /// <summary>
            /// Adds POST /Token with the form fields grant_type (defaulting to password),
            /// userLogon, password and tenantId, and a single 200 response.
            /// </summary>
            public void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, System.Web.Http.Description.IApiExplorer apiExplorer)
            {
                swaggerDoc.paths.Add("/Token", new PathItem()
                {
                    post = new Operation
                    {
                        tags = new[] { "Auth" }.ToList(),
                        consumes = new[] { "application/x-www-form-urlencoded" }.ToList(),
                        parameters = new List<Parameter>
                        {
                            new Parameter{ type="string",  name="grant_type",  required = true,  @in="formData",  @default="password" },
                            new Parameter{ type="string",  name="userLogon",   required = true,  @in="formData" },
                            new Parameter{ type="string",  name="password",    required = true,  @in="formData", @format="password" },
                            new Parameter{ type="string",  name="tenantId",    required = true,  @in="formData"}
                        },
                        responses = new Dictionary<string, Response> {
                            {"200", new Response() {description = "OK" } }
                        }
                    }
                });
            }
            class TokenResponse
            {
                public string Access_token { get; set; }
                public string Token_type { get; set; }
                public string Expires_in { get; set; }
            }
        }
    }
}
