namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The names of the tab groups forms share.
    /// </summary>
    public static class TabsProperty
    {
        public const string SecurityGroup = "Security";
    }
}
