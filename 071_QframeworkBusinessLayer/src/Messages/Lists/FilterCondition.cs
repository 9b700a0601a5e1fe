using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.Common;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// A condition on one list column: the column id, the operator and the values compared.
    /// </summary>
    [Serializable]
    public class FilterCondition
    {
        private List<string> values = new List<string>();

        public FilterCondition()
        {
        }

        public FilterCondition(string id)
        {
            Id = id;
        }

        public FilterCondition(string id, ListFilterOperator filterOperator, string value) : this(id)
        {
            Operator = filterOperator;
            Value = value;
        }

        public FilterCondition(string id, ListFilterOperator filterOperator, List<string> values) : this(id)
        {
            Operator = filterOperator;
            Values = values;
        }

        [XmlAttribute]
        public string Id { get; set; }

        [XmlAttribute]
        public ListFilterOperator Operator { get; set; }

        public List<string> Values { get { return values; } set { values = value; } }

        /// <summary>
        /// The single value of an operator that takes one: the first of Values; setting it leaves it
        /// the only one.
        /// </summary>
        [XmlIgnore]
        public string Value
        {
            get { return Values != null && Values.Count > 0 ? Values[0] : null; }
            set { Values = new List<string> { value }; }
        }
    }
}
