// Stand-in for Swagger.Net (not served here): EnableSwagger serves the API's Swagger 2.0
// document at swagger/docs/{apiVersion}: one path an action of the API explorer, then the
// document filters; EnableSwaggerUi keeps its settings (no UI pages are served).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Description;
using Newtonsoft.Json;

namespace Swagger.Net
{
    public interface IDocumentFilter
    {
        void Apply(SwaggerDocument swaggerDoc, SchemaRegistry schemaRegistry, IApiExplorer apiExplorer);
    }

    public class SchemaRegistry
    {
    }

    public class SwaggerDocument
    {
        public string swagger = "2.0";
        public Dictionary<string, string> info;
        public IList<string> schemes;
        public IDictionary<string, PathItem> paths = new Dictionary<string, PathItem>();
    }

    public class PathItem
    {
        public Operation get;
        public Operation put;
        public Operation post;
        public Operation delete;
    }

    public class Operation
    {
        public IList<string> tags;
        public string operationId;
        public IList<string> consumes;
        public IList<Parameter> parameters;
        public IDictionary<string, Response> responses;
    }

    public class Parameter
    {
        public string name;
        public string @in;
        public bool? required;
        public string type;
        public string format;
        public object @default;
    }

    public class Response
    {
        public string description;
    }
}

namespace Swagger.Net.Application
{
    public class SwaggerDocsConfig
    {
        internal string Version { get; private set; }
        internal string Title { get; private set; }
        internal IList<string> SchemeList { get; private set; }
        internal List<IDocumentFilter> Filters { get; } = new List<IDocumentFilter>();
        internal Func<Type, string> SchemaIdSelector { get; private set; } = t => t.Name;
        internal string XmlCommentsPath { get; private set; }
        internal string ApiKeyName { get; private set; }

        public void SingleApiVersion(string version, string title)
        {
            Version = version;
            Title = title;
        }

        public void Schemes(IEnumerable<string> schemes) => SchemeList = schemes.ToList();

        /// <summary>
        /// The path is kept but never read, so no XML comment text reaches the document, unlike
        /// Swagger.Net.
        /// </summary>
        public void IncludeXmlComments(string path) => XmlCommentsPath = path;

        public void SchemaId(Func<Type, string> selector) => SchemaIdSelector = selector;

        public void DocumentFilter<T>() where T : IDocumentFilter, new() => Filters.Add(new T());

        /// <summary>
        /// Only the name is kept, so the document gets no security definition, which Swagger.Net
        /// adds for an API key.
        /// </summary>
        public void ApiKey(string name, string @in, string description, string type) => ApiKeyName = name;
    }

    public class SwaggerUiConfig
    {
        internal List<string> Stylesheets { get; } = new List<string>();

        public void InjectStylesheet(Assembly resourceAssembly, string resourceName, string media = "screen") => Stylesheets.Add(resourceName);
    }

    public class SwaggerEnabledConfiguration
    {
        internal SwaggerEnabledConfiguration(HttpConfiguration configuration)
        {
            Configuration = configuration;
        }

        internal HttpConfiguration Configuration { get; }

        public void EnableSwaggerUi(Action<SwaggerUiConfig> configure) => configure(new SwaggerUiConfig());
    }

    public static class HttpConfigurationExtensions
    {
        public static SwaggerEnabledConfiguration EnableSwagger(this HttpConfiguration configuration, Action<SwaggerDocsConfig> configure)
        {
            var docs = new SwaggerDocsConfig();
            configure(docs);
            configuration.Routes.MapHttpRoute("swagger_docs", "swagger/docs/{apiVersion}", null, null, new DocsHandler(configuration, docs));
            return new SwaggerEnabledConfiguration(configuration);
        }

        private class DocsHandler : HttpMessageHandler
        {
            private readonly HttpConfiguration configuration;
            private readonly SwaggerDocsConfig docs;

            public DocsHandler(HttpConfiguration configuration, SwaggerDocsConfig docs)
            {
                this.configuration = configuration;
                this.docs = docs;
            }

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var explorer = configuration.Services.GetApiExplorer();
                var document = new SwaggerDocument { info = new Dictionary<string, string> { { "version", docs.Version }, { "title", docs.Title } }, schemes = docs.SchemeList };
                foreach (var api in explorer.ApiDescriptions)
                {
                    var path = "/" + api.RelativePath.Split('?')[0];
                    if (!document.paths.TryGetValue(path, out var item))
                    {
                        document.paths[path] = item = new PathItem();
                    }

                    var operation = new Operation
                    {
                        tags = new List<string> { api.ActionDescriptor.ControllerDescriptor.ControllerName },
                        operationId = api.ActionDescriptor.ControllerDescriptor.ControllerName + "_" + api.ActionDescriptor.ActionName,
                        parameters = api.ParameterDescriptions.Select(p => new Parameter { name = p.Name, @in = p.Source == ApiParameterSource.FromUri ? "query" : "body", required = !p.ParameterDescriptor.IsOptional, type = p.Source == ApiParameterSource.FromUri ? "string" : null }).ToList(),
                        responses = new Dictionary<string, Response> { { "200", new Response { description = "OK" } } }
                    };
                    var method = api.HttpMethod.Method;
                    if (method == "GET") item.get = operation;
                    else if (method == "PUT") item.put = operation;
                    else if (method == "DELETE") item.delete = operation;
                    else item.post = operation;
                }

                foreach (var filter in docs.Filters)
                {
                    filter.Apply(document, new SchemaRegistry(), explorer);
                }

                var json = JsonConvert.SerializeObject(document, new JsonSerializerSettings { NullValueHandling = NullValueHandling.Ignore });
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json") });
            }
        }
    }
}
