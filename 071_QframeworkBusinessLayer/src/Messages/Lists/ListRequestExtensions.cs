namespace Qframework.BusinessLayer.Messages.Lists
{
    /// <summary>
    /// Narrows a list request by one more filter expression.
    /// </summary>
    public static class ListRequestExtensions
    {
        /// <summary>
        /// The request's rows must match its own expression and the one given.
        /// </summary>
        public static void CombineFilterExpression(this ListRequest request, FilterExpression expression)
        {
            if (request.FilterExpression == null)
            {
                request.FilterExpression = expression;
                return;
            }
            var both = new FilterExpression { Operator = ExpressionOperator.And };
            both.Expressions.Add(request.FilterExpression);
            both.Expressions.Add(expression);
            request.FilterExpression = both;
        }
    }
}
