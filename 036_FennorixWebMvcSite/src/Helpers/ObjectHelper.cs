/*
 * Converts between objects and name-to-value dictionaries by reflection: ToObject sets matching
 * public properties on a new T, and AsDictionary reads properties into a dictionary keyed by
 * property name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    public static class ObjectHelper
    {
        public static T ToObject<T>(this IDictionary<string, object> source)
            where T : class, new()
        {
            T someObject = new T();
            Type someObjectType = someObject.GetType();
            foreach (var item in source)
            {
                // Each key must name a public property of T with a compatible value type;
                // otherwise GetProperty returns null or SetValue throws.
                someObjectType.GetProperty(item.Key).SetValue(someObject, item.Value, null);
            }

            return someObject;
        }

        public static IDictionary<string, object> AsDictionary(this object source, BindingFlags bindingAttr = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance)
        {
            return source.GetType().GetProperties(bindingAttr).ToDictionary
            (
                propInfo => propInfo.Name,
                propInfo => propInfo.GetValue(source, null)
            );
        }
    }
}
