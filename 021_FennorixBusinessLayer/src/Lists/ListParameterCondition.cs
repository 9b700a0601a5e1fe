using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// A condition whose values are given when the view, KPI or chart is run.
    /// </summary>
    public class ListParameterCondition : ListFilterCondition
    {
        [XmlAttribute()]
        public Guid ParameterId { get; set; }

        public string ParameterName { get; set; }
    }
}
