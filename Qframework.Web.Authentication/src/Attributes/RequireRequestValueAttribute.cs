using System;
using System.Linq;
using System.Reflection;
using System.Web.Mvc;

namespace Qframework.Web.Authentication.Attributes
{
    /// <summary>
    /// Picks an action among those of the same name only when the request carries all the named
    /// values (in the query string, the form or the route), so overloads can differ by what they
    /// are given.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class RequireRequestValueAttribute : ActionMethodSelectorAttribute
    {
        public RequireRequestValueAttribute(params string[] valueNames)
        {
            ValueNames = valueNames ?? new string[0];
        }

        public string[] ValueNames { get; }

        public override bool IsValidForRequest(ControllerContext controllerContext, MethodInfo methodInfo)
        {
            var request = controllerContext.HttpContext.Request;
            return ValueNames.All(name => request.Unvalidated.QueryString[name] != null
                                          || request.Unvalidated.Form[name] != null
                                          || controllerContext.RouteData.Values.ContainsKey(name));
        }
    }
}
