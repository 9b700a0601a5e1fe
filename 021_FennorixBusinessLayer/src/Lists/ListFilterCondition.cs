using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// A condition of a view on one column: the operator and the values compared.
    /// </summary>
    public class ListFilterCondition
    {
        private List<string> values = new List<string>();

        [XmlAttribute()]
        public string Id { get; set; }

        [XmlAttribute()]
        public ListFilterOperator Operator { get; set; }

        public List<string> Values { get { return this.values; } set { this.values = value; } }
    }
}
