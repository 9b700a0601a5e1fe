/*
 * Holds one list filter: XmlSerializer writes ColumnId and Operator as attributes and Values as a
 * wrapped list of strings.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.Export.Messages.Lists
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class FilterConditionMessage
    {
        [XmlAttribute]
        public string ColumnId
        {
            get { return columnId; }
            set { columnId = value; }
        }
        private string columnId;
        [XmlAttribute]
        public ListFilterOperator Operator
        {
            get { return filterOperator; }
            set { filterOperator = value; }
        }
        private ListFilterOperator filterOperator;
        /// <summary>
        /// How many values an operator needs is not enforced here; an empty or null list is stored
        /// as given.
        /// </summary>
        [XmlArray]
        public List<string> Values 
        { 
            get { return values; }
            set  { values = value; }
        }
        private List<string> values;        
    }
}
