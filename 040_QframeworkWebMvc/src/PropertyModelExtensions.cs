using System;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// A property set up where it is made.
    /// </summary>
    public static class PropertyModelExtensions
    {
        /// <summary>
        /// Applies <paramref name="apply"/> to the property and gives the property back.
        /// </summary>
        public static T AndApply<T>(this T property, Action<T> apply) where T : PropertyModel
        {
            apply(property);
            return property;
        }
    }
}
