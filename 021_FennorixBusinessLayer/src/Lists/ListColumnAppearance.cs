using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// A column of a view as it is shown: its id, caption and alignment.
    /// </summary>
    public class ListColumnAppearance
    {
        [XmlAttribute()]
        public string Id { get; set; }

        public string Name { get; set; }

        [XmlAttribute()]
        public ItemHorizontalAlign HorizontalAlign { get; set; }
    }
}
