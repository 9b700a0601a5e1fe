using System;
using System.ComponentModel;

namespace Fennorix.BPM.Mvc.Site
{
    /// <summary>
    /// Where a panel's property is kept in its item's configuration: as a property of the item.
    /// </summary>
    public enum ConfigurationUri
    {
        [Description("Property")]
        AS_PROPERTY
    }

    /// <summary>
    /// The configuration groups of the template items' panels.
    /// </summary>
    public enum ConfigurationString
    {
        [Description("HandlerInformation")]
        EventHandlerGroup
    }

    public static class ConfigurationPathExtensions
    {
        /// <summary>
        /// The member's Description, else its name.
        /// </summary>
        public static string ToDescriptionString(this Enum value)
        {
            var field = value.GetType().GetField(value.ToString());
            var description = field == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute));
            return description?.Description ?? value.ToString();
        }
    }
}
