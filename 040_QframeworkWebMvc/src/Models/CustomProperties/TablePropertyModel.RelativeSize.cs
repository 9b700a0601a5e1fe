namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// The element whose size toggle resizes the table with it.
    /// </summary>
    public partial class TablePropertyModel
    {
        public string RelativeSizeToogleSelector { get; set; }
    }
}
