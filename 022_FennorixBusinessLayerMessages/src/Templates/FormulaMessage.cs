using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The formula of a KPI: a value (a column or a constant) or an operation on its sub-formulas.
    /// </summary>
    [Serializable]
    public class FormulaMessage
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        [XmlAttribute]
        public string DataTypeName { get; set; }

        [XmlAttribute]
        public KpiOperation Operation { get; set; }

        public List<FormulaMessage> SubFormulas { get; set; }
    }
}
