using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// Asks for one page of a list: the columns to retrieve, their order and the filters.
    /// </summary>
    [Serializable]
    public class ListRequest
    {
        /// <summary>
        /// The lists start empty, so a request that sets none of them holds empty lists. The
        /// setters can still put null.
        /// </summary>
        private List<ColumnDescriptionBase> columnsToRetrieve = new List<ColumnDescriptionBase>();
        private List<SortCondition> sortConditions = new List<SortCondition>();
        private List<FilterCondition> filters = new List<FilterCondition>();

        /// <summary>
        /// PageSize and PageToRetrieve are written as XML attributes, while the lists and
        /// FilterExpression are elements.
        /// </summary>
        [XmlAttribute]
        public int PageSize { get; set; }

        [XmlAttribute]
        public int PageToRetrieve { get; set; }

        public List<ColumnDescriptionBase> ColumnsToRetrieve { get { return columnsToRetrieve; } set { columnsToRetrieve = value; } }

        public List<SortCondition> SortConditions { get { return sortConditions; } set { sortConditions = value; } }

        public List<FilterCondition> Filters { get { return filters; } set { filters = value; } }

        public FilterExpression FilterExpression { get; set; }
    }
}
