using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A column of a view or chart: its id (a list column type's name, or a template datum's id),
    /// its heading and alignment, and whether a full-text search looks in it.
    /// </summary>
    public class ColumnAppearanceModel : ColumnAppearance
    {
        public ColumnAppearanceModel()
        {
        }

        public ColumnAppearanceModel(string id, string name) : base(id, name)
        {
            IsSearchable = true;
        }

        public ColumnAppearanceModel(string id, string name, ItemHorizontalAlign horizontalAlign) : this(id, name)
        {
            HorizontalAlign = horizontalAlign;
        }

        public bool IsSearchable { get; set; }

        /// <summary>
        /// The column's heading as the view editor's columns carry it.
        /// </summary>
        public string Header { get; set; }
    }
}
