using System;
using System.Web.UI.WebControls;
using Fennorix.Common;

namespace Fennorix.Sharepoint.WebParts.BusinessLayer.wsView
{
    /// <summary>
    /// A list view as the web parts show it: its name, list type and columns.
    /// </summary>
    public class ViewMessage
    {
        public Guid ViewId { get; set; }

        public string Name { get; set; }

        public ViewType ListType { get; set; }

        public ColumnMessage[] Columns { get; set; }
    }

    /// <summary>
    /// A column of a view: the list column it shows, its header, alignment and width.
    /// </summary>
    public class ColumnMessage
    {
        public string ColumnId { get; set; }

        public string Header { get; set; }

        public HorizontalAlign HorizontalAlign { get; set; }

        public string Width { get; set; } = string.Empty;
    }
}
