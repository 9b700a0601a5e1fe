/*
 * Describes one REST endpoint as an integration component that emits C# source text rather than
 * calling the service itself. Connection data (URI, credential flag, user name, password) comes
 * either from a template parameter or from a string dictionary. The dictionary constructor also
 * deserializes the method name, input and output trees, URL segments, headers and HTTP verb from
 * JSON held in that dictionary. The instance name derived from these values prefixes every
 * variable in the generated code. Classes lazily wraps the component in one integration class,
 * whose call reads these settings back to build an invoke statement on the client variable that
 * InitializationCode declares.
 */
using Newtonsoft.Json;
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.DataSource.Configuration;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Fennorix.ComponentIntegration.RestWebServiceIntegration.Properties;
using System;
using System.Collections.Generic;
using System.Data;

namespace Fennorix.ComponentIntegration.RestWebServiceIntegration
{
    public class RestWebServiceComponent : IIntegrationComponent
    {


        private List<IIntegrationClass> _Classes;
        private Uri _Uri;
        private bool _UseNetworkCredentials;
        private string _UserName;
        private string _Password;
        private string _Method;
        private HttpMethod _HttpMethod;
        private List<ObjectTree> _Parameters;
        private List<string> _UrlSegments;
        private List<HeaderModel> _HttpHeaders;
        private List<ObjectTree> _ReturnObject;
        private TemplateParameterMessage _WSConnectionParameter;
        private String _InstanceString;
        /// <summary>
        /// Leaves Method, the JSON-derived lists and the template parameter unset, so the instance
        /// name is built from host and path only, and later reads of Parameters, UrlSegments,
        /// HttpHeaders or ReturnObject yield null.
        /// </summary>
        public RestWebServiceComponent(Uri uri, bool useNetworkCredentials, string userName, string password)
        {
            this._Uri = uri;
            this._UseNetworkCredentials = useNetworkCredentials;
            this._UserName = userName;
            this._Password = password;
            this._InstanceString = GetInstanceName();
        }

        public RestWebServiceComponent(TemplateParameterMessage parameter)
        {
            this._WSConnectionParameter = parameter;
            // GetWebServiceUrl fills the three credential fields through out arguments and returns
            // the URL; new Uri throws if that text is not an absolute URI.
            string url = parameter.GetWebServiceUrl(out this._UseNetworkCredentials, out this._UserName, out this._Password);
            this._Uri = new Uri(url);
            this._InstanceString = GetInstanceName();
        }

        public RestWebServiceComponent(TemplateParameterMessage parameter, Dictionary<string, string> parameterConfig)
        {

            // With a template parameter, the connection comes from it and the Url,
            // UseNetworkCredentials, UserName and Password keys are not read. Without one, all
            // four keys must be present, since the dictionary indexer throws on a missing key and
            // bool.Parse accepts only true or false text.
            if (parameter != null)
            {
                this._WSConnectionParameter = parameter;
                string url = parameter.GetWebServiceUrl(out this._UseNetworkCredentials, out this._UserName, out this._Password);
                this._Uri = new Uri(url);
            }
            else
            {
                this._Uri = new Uri(parameterConfig["Url"]);
                this._UseNetworkCredentials = bool.Parse(parameterConfig["UseNetworkCredentials"]);
                this._UserName = parameterConfig["UserName"];
                this._Password = parameterConfig["Password"];
            }

            // These keys are read in either branch, so every dictionary passed here needs Method,
            // InputObject, UrlSegments, HttpHeaders, OutputObject and HttpMethod.
            this._Method = parameterConfig["Method"];
            this._Parameters = JsonConvert.DeserializeObject<List<ObjectTree>>(parameterConfig["InputObject"], new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
            this._UrlSegments = JsonConvert.DeserializeObject<List<string>>(parameterConfig["UrlSegments"], new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
            this._HttpHeaders = JsonConvert.DeserializeObject<List<HeaderModel>>(parameterConfig["HttpHeaders"], new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
            this._ReturnObject = JsonConvert.DeserializeObject<List<ObjectTree>>(parameterConfig["OutputObject"], new JsonSerializerSettings() { TypeNameHandling = TypeNameHandling.Auto });
            // Enum.Parse without the ignore-case flag, so the text must match an HttpMethod member
            // name exactly, including case.
            this._HttpMethod = (HttpMethod)Enum.Parse(typeof(HttpMethod), parameterConfig["HttpMethod"]);
            // Computed last because it includes Method, which only this constructor sets.
            this._InstanceString = GetInstanceName();
        }


        public string Method
        {
            get { return _Method; }
        }
        public HttpMethod HttpMethod
        {
            get { return _HttpMethod; }
        }
        public List<ObjectTree> Parameters
        {
            get { return _Parameters; }
        }
        public List<string> UrlSegments
        {
            get { return _UrlSegments; }
        }
        public List<HeaderModel> HttpHeaders
        {
            get { return _HttpHeaders; }
        }
        public List<ObjectTree> ReturnObject
        {
            get { return _ReturnObject; }
        }

        public Func<string[], DataSet> ExecuteQueryFunc { get; set; }

        public Uri Uri
        {
            get
            {
                return _Uri;
            }
        }

        public bool UseNetworkCredentials
        {
            get
            {
                return _UseNetworkCredentials;
            }
        }

        public string UserName
        {
            get
            {
                return _UserName;
            }

        }

        public string Password
        {
            get
            {
                return _Password;
            }
        }

        public TemplateParameterMessage WSConnectionParameter
        {
            get
            {
                return _WSConnectionParameter;
            }
        }

        /// <summary>
        /// Only the path part of the URI; host and query are not included.
        /// </summary>
        public string LocationString
        {
            get
            {
                return _Uri.AbsolutePath;
            }
        }

        /// <summary>
        /// Full URI text, which also names the component in the connection error raised by
        /// LoadClasses.
        /// </summary>
        public string ComponentName
        {
            get
            {
                return _Uri.ToString();
            }
        }
        public string CodeFriendlyComponentName
        {
            get
            {
                return ComponentName;
            }
        }
        /// <summary>
        /// Concatenates host, path and Method, passes the result through RemoveSymbols and appends
        /// "Assembly". When Method is null, as after the first two constructors, only host and path
        /// contribute.
        /// </summary>
        private string GetInstanceName()
        {
            return (_Uri.Host + _Uri.AbsolutePath + this.Method).RemoveSymbols() + "Assembly";
        }

        /// <summary>
        /// Built on first read and cached, so later reads return the same list.
        /// </summary>
        public List<IIntegrationClass> Classes
        {
            get
            {
                if (_Classes == null)
                {
                    LoadClasses();
                }

                return _Classes;
            }
        }


        /// <summary>
        /// The class is added before the endpoint check. If RestHelper.IsSwaggerUrl throws,
        /// _Classes already holds that one entry, and later reads of Classes return it without
        /// repeating the check. The check's return value is ignored; only a failure matters, and it
        /// becomes a FunctionalException whose text is the formatted resource message followed by
        /// the original exception message.
        /// </summary>
        private void LoadClasses()
        {
            _Classes = new List<IIntegrationClass>();
            _Classes.Add(new RestWebServiceIntegrationClass(this._Method, this));
            try
            {
                RestHelper.IsSwaggerUrl(_Uri.ToString());
            }
            catch (Exception ex)
            {
                throw new FunctionalException(string.Format(Resources.WebServiceConnectionError, ComponentName) + ex.Message);
            }
        }

        /// <summary>
        /// Emits the statements that declare the client variable named by the cleaned instance
        /// string, the same name RestWebServiceIntegrationCall passes to RestHelper.Invoke.
        /// </summary>
        public string InitializationCode()
        {
            string prefix = this.InstanceString.RemoveSymbols();
            // With a template parameter, the generated code looks the parameter up by name at run
            // time, so no credentials are written into the source.
            if (_WSConnectionParameter != null)
            {
                return $"TemplateParameter {prefix}Parameter = Host.GetTemplateParameter(\"{_WSConnectionParameter.Name}\");\nvar {prefix} = {prefix}Parameter.GetRestClient();\n";
            }
            // The user name goes into a verbatim string, where a quote is doubled. The password
            // goes into a regular string, where backslash and quote each get a backslash: a"b\c
            // becomes a\"b\\c.
            string userNameLiteral = (_UserName ?? string.Empty).Replace("\"", "\"\"");
            string passwordLiteral = (_Password ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
            // bool.ToString gives True or False, which is lowered to the C# literal true or false.
            return $"var {prefix} = RestHelper.GetRestClient(\"{_Uri}\", {_UseNetworkCredentials.ToString().ToLower()}, @\"{userNameLiteral}\",\"{passwordLiteral}\");\n";
        }

        public string InstanceString => _InstanceString;
        /// <summary>
        /// No cleanup statements are emitted after the call.
        /// </summary>
        public string EndingCode()
        {
            return "";
        }

        /// <summary>
        /// The code emitted by RestWebServiceIntegrationCall calls JObject.Parse, which needs the
        /// Linq namespace.
        /// </summary>
        public List<string> UsingCode()
        {
            return new List<string>() { "using Newtonsoft.Json;", "using Newtonsoft.Json.Linq;" };
        }
    }
}
