namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A value the panel hands to its view beside its properties.
    /// </summary>
    public partial class SimpleFormModel
    {
        public object ModelObject { get; set; }
    }
}
