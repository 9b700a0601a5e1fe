using System;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// A list column, named by its id. Two descriptions of the same column are equal, so a request
    /// can check whether a column is already among those to retrieve.
    /// </summary>
    [Serializable]
    public class ColumnDescriptionBase
    {
        public ColumnDescriptionBase()
        {
        }

        public ColumnDescriptionBase(string id)
        {
            Id = id;
        }

        [XmlAttribute]
        public string Id { get; set; }

        public override bool Equals(object obj)
        {
            return obj is ColumnDescriptionBase other && string.Equals(Id, other.Id);
        }

        public override int GetHashCode()
        {
            return Id == null ? 0 : Id.GetHashCode();
        }
    }
}
