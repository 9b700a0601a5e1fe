using System.Linq;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's filter trees as the list messages' filter expressions, and back.
    /// </summary>
    public static class ModelToMessageHelper
    {
        public static FilterExpression FromFilterExpressionModel(FilterExpressionModel model)
        {
            // Any operator other than AND becomes Or.
            var expression = new FilterExpression { Operator = model.Operator == FilterOperator.AND ? ExpressionOperator.And : ExpressionOperator.Or };
            foreach (var node in model.Conditions)
            {
                // Groups become nested expressions, and conditions stay at this level. Other node
                // kinds are dropped.
                if (node is FilterExpressionModel group)
                    expression.Expressions.Add(FromFilterExpressionModel(group));
                else if (node is FilterConditionModel condition)
                    expression.Conditions.Add(new FilterCondition(condition.IdField, condition.Operator, condition.Values.ToList()));
            }
            return expression;
        }

        public static FilterExpressionModel ToFilterExpressionModel(FilterExpression expression)
        {
            // A null expression gives an empty OR group. Conditions come back ahead of nested
            // groups, whatever order they had in the model.
            var model = new FilterExpressionModel { Operator = expression?.Operator == ExpressionOperator.And ? FilterOperator.AND : FilterOperator.OR };
            if (expression == null)
                return model;
            foreach (var condition in expression.Conditions)
                model.Conditions.Add(new FilterConditionModel { IdField = condition.Id, Operator = condition.Operator, Values = condition.Values.ToList() });
            foreach (var group in expression.Expressions)
                model.Conditions.Add(ToFilterExpressionModel(group));
            return model;
        }
    }
}
