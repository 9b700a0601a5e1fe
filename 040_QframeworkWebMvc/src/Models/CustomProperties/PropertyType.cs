namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// Kind of value a property holds, which picks its table formatter.
    /// </summary>
    public enum PropertyType
    {
        Text,
        TwoOptions,
        EnumMultiSelect,
        Number,
        Date,
        DateTime
    }
}
