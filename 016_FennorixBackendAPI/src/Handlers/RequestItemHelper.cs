using System;
using System.Linq;
using System.Web.Http.Controllers;

namespace Fennorix.Backend.API.Handlers
{
    /// <summary>
    /// Finds the identifier a validation is about among a call's arguments: an argument of that
    /// name, or a member of that name of a request object.
    /// </summary>
    public static class RequestItemHelper
    {
        public static Guid FindId(HttpActionContext actionContext, params string[] names)
        {
            foreach (var name in names)
            {
                foreach (var argument in actionContext.ActionArguments)
                {
                    if (argument.Value is Guid && string.Equals(argument.Key, name, StringComparison.OrdinalIgnoreCase))
                        return (Guid)argument.Value;
                    var property = argument.Value == null || argument.Value is Guid ? null
                        : argument.Value.GetType().GetProperties().FirstOrDefault(p => p.PropertyType == typeof(Guid) && string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
                    if (property != null && (Guid)property.GetValue(argument.Value) != Guid.Empty)
                        return (Guid)property.GetValue(argument.Value);
                }
            }
            return Guid.Empty;
        }
    }
}
