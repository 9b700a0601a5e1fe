namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How the table groups its rows.
    /// </summary>
    public partial class TablePropertyModel
    {
        public GroupByExtension GroupByExtension { get; set; }
    }
}
