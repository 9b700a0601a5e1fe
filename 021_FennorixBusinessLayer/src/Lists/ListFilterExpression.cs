using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Lists;

namespace Fennorix.BusinessLayer.Lists
{
    /// <summary>
    /// A tree of conditions of a view: its own conditions and nested expressions, joined by
    /// Operator.
    /// </summary>
    public class ListFilterExpression
    {
        private List<ListFilterCondition> conditions = new List<ListFilterCondition>();
        private List<ListFilterExpression> expressions = new List<ListFilterExpression>();

        [XmlAttribute()]
        public ExpressionOperator Operator { get; set; }

        public List<ListFilterCondition> Conditions { get { return this.conditions; } set { this.conditions = value; } }

        public List<ListFilterExpression> Expressions { get { return this.expressions; } set { this.expressions = value; } }
    }
}
