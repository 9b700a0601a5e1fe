using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// How the conditions and sub-expressions of a filter expression are joined.
    /// </summary>
    public enum ExpressionOperator
    {
        And,
        Or
    }

    /// <summary>
    /// A tree of filter conditions: its own conditions and nested expressions, joined by Operator.
    /// </summary>
    [Serializable]
    public class FilterExpression
    {
        private List<FilterCondition> conditions = new List<FilterCondition>();
        private List<FilterExpression> expressions = new List<FilterExpression>();

        [XmlAttribute]
        public ExpressionOperator Operator { get; set; }

        public List<FilterCondition> Conditions { get { return conditions; } set { conditions = value; } }

        public List<FilterExpression> Expressions { get { return expressions; } set { expressions = value; } }
    }
}
