namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// How a table column's cells are edited in place: the editor's display format and whether it offers to clear the value.
    /// </summary>
    public class EditableColumnModelExtension
    {
        public string Display { get; set; }
        public bool Clear { get; set; }
        public string Type { get; set; }
        public object Source { get; set; }
        public string Emptytext { get; set; }
        public bool SelectTextOnShow { get; set; }
    }
}
