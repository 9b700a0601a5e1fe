using System;

namespace Qframework.Web.Mvc.Attributes
{
    /// <summary>
    /// Marks a posted date that is already UTC: the date binders keep its clock time and label it
    /// UTC.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class UTCDate : Attribute
    {
    }
}
