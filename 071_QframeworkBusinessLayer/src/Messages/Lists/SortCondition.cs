using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// Orders a list by one column, with the caption shown for it.
    /// </summary>
    [Serializable]
    public class SortCondition
    {
        /// <summary>
        /// The parameterless constructor is the one serializers use.
        /// </summary>
        public SortCondition()
        {
        }

        public SortCondition(string id, SortDirection direction)
        {
            Id = id;
            Direction = direction;
        }

        public SortCondition(string id, SortDirection direction, string name) : this(id, direction)
        {
            Name = name;
        }

        /// <summary>
        /// Id and Direction go out as XML attributes. Name, the caption only, goes out as an
        /// element.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public SortDirection Direction { get; set; }

        public string Name { get; set; }
    }
}
