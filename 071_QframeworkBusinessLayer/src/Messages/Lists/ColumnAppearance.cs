using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// A column as a view shows it: its caption and alignment.
    /// </summary>
    [Serializable]
    public class ColumnAppearance : ColumnDescriptionBase
    {
        public ColumnAppearance()
        {
        }

        public ColumnAppearance(string id, string name) : base(id)
        {
            Name = name;
        }

        public string Name { get; set; }

        [XmlAttribute]
        public ItemHorizontalAlign HorizontalAlign { get; set; }
    }
}
