using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// Orders a view by one column.
    /// </summary>
    public class ListSortCondition
    {
        [XmlAttribute()]
        public string Id { get; set; }

        [XmlAttribute()]
        public SortDirection Direction { get; set; }

        public string Name { get; set; }
    }
}
