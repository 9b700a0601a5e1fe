namespace Qframework.Web.Mvc
{
    /// <summary>
    /// The names of the form groups the sites' scripts share.
    /// </summary>
    public enum WebCorePropertyName
    {
        Group,
        FilterGroup
    }
}
