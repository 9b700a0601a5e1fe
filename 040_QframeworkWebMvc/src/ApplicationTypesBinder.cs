using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Restricts the types Json.NET may create from "$type" names: primitives, string, Guid,
    /// DateTime, System.Collections.Generic types, and anything in a Fennorix. or Qframework.
    /// namespace, checked recursively for array elements and generic arguments.
    /// </summary>
    public sealed class ApplicationTypesBinder : DefaultSerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // The base binder loads the type first; the check runs on the resolved Type, not
            // on the raw name, so a name that resolves elsewhere is still judged by its real
            // namespace.
            var type = base.BindToType(assemblyName, typeName);
            if (!IsAllowed(type))
            {
                throw new JsonSerializationException("Type not allowed: " + typeName);
            }
            return type;
        }

        private static bool IsAllowed(Type type)
        {
            // An array is allowed only if its element type is; for example a Fennorix type array
            // passes and an array of a System.IO type does not.
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }
            // Every generic argument must pass too, so List<T> is accepted only when T is
            // itself allowed, even though System.Collections.Generic is.
            if (type.IsGenericType && !type.GetGenericArguments().All(IsAllowed))
            {
                return false;
            }
            // Types with no namespace get an empty string here so the StartsWith checks below
            // cannot throw; they then pass only as primitives, string, Guid or DateTime.
            string typeNamespace = type.Namespace ?? String.Empty;
            // Prefixes are compared ordinally with the trailing dot, so a namespace that only
            // begins with the same letters but lacks the dot is not accepted.
            return type.IsPrimitive || type == typeof(string) || type == typeof(Guid) || type == typeof(DateTime)
                || typeNamespace == "System.Collections.Generic"
                || typeNamespace.StartsWith("Fennorix.", StringComparison.Ordinal)
                || typeNamespace.StartsWith("Qframework.", StringComparison.Ordinal);
        }
    }
}
