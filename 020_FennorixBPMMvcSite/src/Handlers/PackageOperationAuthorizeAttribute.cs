using System;
using System.Web;
using System.Web.Mvc;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.SessionManagement;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;
using Fennorix.Mvc.Actions;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

namespace Fennorix.BPM.Mvc.Site.Handlers
{
    /// <summary>
    /// Authorization attribute for the methods can be accessed by directly or comming from UI.
    /// (if the method has package, activity or worklet operations)
    /// </summary>
    /// <remarks>
    /// When applied to a controller method as an attribute, we need to pass at least one parameter which is the package unique id. 
    /// This is an AuthorizeAttribute, not ActionMethodSelectorAttribute. Thus it will not be checked for correct parameter selectOn another controller method that has same name to this. 
    /// Select the method by looking at the action name (default) parameter.
    /// </remarks>
    public class PackageOperationAuthorizeAttribute : AuthorizeAttribute
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="requestParameterName">
        /// Request(Method call) parameter name.
        /// </param>
        /// <param name="operations">Operations to be authorized for current user</param>
        public PackageOperationAuthorizeAttribute(string requestParameterName, params PackageOperation[] operations)
        {
            RequestParameterName = requestParameterName;
            Operations = operations;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="isJsonContext">Determines if the the method can be accessed from an ajax
        /// call</param>
        /// <param name="requestParameterName">
        /// Request(Method call) parameter name.
        /// </param>
        /// <param name="operations">Operations to be authorized for current user</param>
        /// <remarks>In a JSON context the package id is the posted item's Id.</remarks>
        public PackageOperationAuthorizeAttribute(string requestParameterName, bool isJsonContext, params PackageOperation[] operations)
        {
            RequestParameterName = requestParameterName;
            IsJsonContext = isJsonContext;
            Operations = operations;
            Path = new[] { "Id" };
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="requestParameterName">
        /// Request(Method call) parameter name.
        /// </param>
        /// <param name="isJsonContext">Determines if the the method can be accessed from an ajax
        /// call</param>
        /// <param name="isJsonParam">Not used.</param>
        /// <param name="path">The parameter unique package Id property hierarchy</param>
        /// <param name="operations">Operations to be authorized for current user</param>
        public PackageOperationAuthorizeAttribute(string requestParameterName, bool isJsonContext, bool isJsonParam, string[] path, params PackageOperation[] operations)
        {
            RequestParameterName = requestParameterName;
            IsJsonContext = isJsonContext;
            Operations = operations;
            Path = path;
        }

        public PackageOperationAuthorizeAttribute(PackageOperation operation, string requestParameterName) : this(requestParameterName, operation)
        {
        }

        public PackageOperationAuthorizeAttribute(PackageOperation operation, string requestParameterName, bool isJsonContext, params string[] path) : this(requestParameterName, isJsonContext, true, path, operation)
        {
        }

        public PackageOperationAuthorizeAttribute(PackageOperation operation1, PackageOperation operation2, string requestParameterName, bool isJsonContext, params string[] path) : this(requestParameterName, isJsonContext, true, path, operation1, operation2)
        {
        }
        #endregion            // Constructors

        #region Attributes
        /// <summary>
        /// Request(Method call) parameter name.
        /// </summary>
        private string RequestParameterName { get; set; }
        
        /// <summary>
        /// Operations to be authorized for current user
        /// </summary>
        private PackageOperation[] Operations { get; set; }

        /// <summary>
        /// The parameter unique package Id property hierarchy
        /// </summary>
        private string[] Path { get; set; }

        /// <summary>
        /// Determines if the the method can be accessed from an ajax call
        /// </summary>
        private bool IsJsonContext { get; set; }    
        #endregion            // Attributes

        #region Methods
        /// <summary>
        /// Do the authorize operation
        /// </summary>
        /// <param name="filterContext">Context vars</param>
        public override void OnAuthorization(AuthorizationContext filterContext)
        {
            // Starts as allowed; it becomes false when the package id is missing or unparsable, or
            // when any one operation is absent.
            var isAuthorized = true;
            var param = GetParamValue(filterContext.HttpContext.Request);

            Guid guid;
            // A missing, empty or non-GUID package id denies the request rather than skipping the
            // check.
            if (!string.IsNullOrEmpty(param) && Guid.TryParse(param, out guid))
            {
                // Permissions are read per call for the current session's user, so changes to
                // package security apply on the next request.
                var packageOperations = new SecurityActions((SessionManagerBase)SessionManagerHelper.GetSessionManager<BPMSessionManager>()).GetMyPackageSecurityDescriptor(guid);
                // Every listed operation must be granted on this package; one missing operation is
                // enough to deny. An empty list grants access for any valid id.
                foreach (var operation in Operations)
                {
                    if (!packageOperations.Contains(operation))
                    {
                        isAuthorized = false;
                        break;
                    }
                }
            }
            else
            {
                isAuthorized = false;
            }

            if (!isAuthorized)
            {
                // Avoid code execution of the method, redirect to unauthorized page instead
                HandleUnauthorizedRequest(filterContext);
                return;
            }
        }

        /// <summary>
        /// Works when the client is unauthorized
        /// </summary>
        /// <param name="filterContext">Request context</param>
        protected override void HandleUnauthorizedRequest(AuthorizationContext filterContext)
        {

            // Anonymous users get the base behaviour (HTTP 401, normally a login challenge)
            // instead of the unauthorized page.
            if (!filterContext.HttpContext.User.Identity.IsAuthenticated)
            {
                base.HandleUnauthorizedRequest(filterContext);
                return;
            }
            var stringOperation = new List<string>();

            foreach (var operation in Operations)
            {
                stringOperation.Add(GlobalizationHelper.GetFriendlyName(operation, Fennorix.Common.Properties.Resources.ResourceManager));
            }

            // The friendly names of all required operations are joined with ", ", e.g. "Edit,
            // Delete", and shown on the unauthorized page.
            string unauthorizedMessage = string.Join(", ", stringOperation);
            
            filterContext.Result = new RedirectToRouteResult(new System.Web.Routing.RouteValueDictionary { { "controller", "Home" }, { "action", "UnauthorizedRedirect" }, { "operationName", unauthorizedMessage } });
        }
        #endregion Methods

        #region Helpers
        /// <summary>
        /// Parses the request, returns the package id tied to the operations.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Value of the parameter with the name passed as RequestParameterName in the
        /// incoming request.</returns>
        private string GetParamValue(HttpRequestBase request)
        {
            JObject jObject = null;
            var paramValue = "";

            if (IsJsonContext)
            {
                // In JSON context the named parameter holds a JSON document and the package id is
                // found inside it along Path.
                var paramStr = request.Params[RequestParameterName];

                try
                {
                    jObject = (JObject)JsonConvert.DeserializeObject(paramStr);
                    
                    JToken paramToken = null;
                    var first = true;
                    // Path is walked one property at a time: for ["package", "id"] the value read
                    // is jObject["package"]["id"].
                    foreach (var prop in Path)
                    {
                        if (first)
                        {
                            paramToken = jObject[prop];
                            first = false;
                        }
                        else
                        {
                            paramToken = paramToken[prop];
                        }
                    }
                    
                    // The token's value is read as a string, which OnAuthorization then parses as
                    // a GUID.
                    paramValue = paramToken.Value<string>();
                }
                catch
                {
                    // Any failure here (no parameter, invalid JSON, a missing property, Path null)
                    // yields an empty id, which OnAuthorization denies.
                    paramValue = "";
                }
            }
            else
            {
                // Request.Params looks the name up in the query string, form, cookies and server
                // variables.
                paramValue = request.Params[RequestParameterName];
            }
            return paramValue;
        }
        #endregion
    }
}
