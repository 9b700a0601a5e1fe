using System;

namespace Qframework.Web.Mvc.Attributes
{
    /// <summary>
    /// Marks a posted date given in the user's preferred time zone: the date binders convert it to
    /// UTC.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UserPreferenceDate : Attribute
    {
    }

    /// <summary>
    /// The same mark under its attribute-suffixed name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class UserPreferenceDateAttribute : UserPreferenceDate
    {
    }
}
