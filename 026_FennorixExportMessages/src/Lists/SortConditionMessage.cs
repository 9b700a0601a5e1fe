/*
 * Holds one sort rule, a column identifier and a direction, both written as XML attributes so each
 * rule serializes as a single element with no content.
 */
using System;
using System.Xml.Serialization;
using Qframework.Common;

namespace Fennorix.Export.Messages.Lists
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class SortConditionMessage
    {
        [XmlAttribute]
        public string ColumnId
        {
            get { return columnId; }
            set { columnId = value; }
        }
        private string columnId;
        /// <summary>
        /// The property and its type share the name SortDirection, which C# allows.
        /// </summary>
        [XmlAttribute]
        public SortDirection SortDirection
        {
            get { return sortDirection; }
            set { sortDirection = value; }
        }
        private SortDirection sortDirection;
    }
}
