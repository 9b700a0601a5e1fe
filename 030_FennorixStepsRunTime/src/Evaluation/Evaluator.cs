using System;
using System.Globalization;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration.Evaluation;
using Qframework.Common.DataLayer;

namespace Fennorix.Steps.RunTime.Evaluation
{
    /// <summary>
    /// Evaluates the conditions of gateways and conditional steps on a flow thread. Numbers and
    /// dates compare by value when both sides parse, texts otherwise (ordinal, ignoring case).
    /// </summary>
    public static class Evaluator
    {
        public static bool Evaluate(EvaluationBase query, FlowThread thread, Guid tenantId, DataAccessContext context)
        {
            // A missing or void condition always passes.
            if (query == null || query is VoidEvaluation)
                return true;
            var logic = query as LogicEvaluation;
            if (logic != null)
            {
                // And over no evaluations is true and Or over none is false; both stop at the
                // first result that decides.
                if (logic.Operator == LogicOperator.And)
                    return logic.Evaluations.All(e => Evaluate(e, thread, tenantId, context));
                return logic.Evaluations.Any(e => Evaluate(e, thread, tenantId, context));
            }
            // Anything that is neither logic nor void is cast as a comparison, and any other type
            // throws InvalidCastException.
            var comparison = (ComparisonEvaluation)query;
            string first = GetValue(comparison.FirstItemType, comparison.FirstItem, thread, tenantId, context);
            string second = GetValue(comparison.SecondItemType, comparison.SecondItem, thread, tenantId, context);
            int order = Compare(first, second);
            switch (comparison.Operator)
            {
                case EvaluationOperator.Equals: return order == 0;
                case EvaluationOperator.NotEquals: return order != 0;
                case EvaluationOperator.Greater: return order > 0;
                case EvaluationOperator.GreaterOrEqual: return order >= 0;
                case EvaluationOperator.Lesser: return order < 0;
                // Any operator not listed above falls through to less-or-equal.
                default: return order <= 0;
            }
        }

        private static string GetValue(EvaluationItemType type, string item, FlowThread thread, Guid tenantId, DataAccessContext context)
        {
            switch (type)
            {
                case EvaluationItemType.ApplicationData:
                    // The item must be a GUID string, since Guid.Parse throws on anything else;
                    // missing data yields null.
                    FlowData data = thread.Flow.FindData(Guid.Parse(item));
                    return data == null ? null : data.Value;
                case EvaluationItemType.StepResponse:
                    // Only the step's last run counts, and its first target that has a response
                    // key supplies the value.
                    FlowStep step = thread.Flow.FindLastStepByTemplateStepId(Guid.Parse(item));
                    if (step == null)
                        return null;
                    var responded = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId).GetByFlowStep(step.Id, context).FirstOrDefault(to => to.ResponseKey != null);
                    return responded == null ? null : responded.ResponseKey;
                default:
                    // Other item types use the item text itself as a constant.
                    return item;
            }
        }

        private static int Compare(string first, string second)
        {
            decimal firstNumber, secondNumber;
            // Invariant culture with thousands separators allowed, so "1,000.5" reads as 1000.5
            // and "10" ranks above "9".
            if (decimal.TryParse(first, NumberStyles.Number, CultureInfo.InvariantCulture, out firstNumber)
                && decimal.TryParse(second, NumberStyles.Number, CultureInfo.InvariantCulture, out secondNumber))
                return firstNumber.CompareTo(secondNumber);
            DateTime firstDate, secondDate;
            // Dates are tried only when at least one side is not a number.
            if (DateTime.TryParse(first, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out firstDate)
                && DateTime.TryParse(second, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out secondDate))
                return firstDate.CompareTo(secondDate);
            // Null compares as empty, so a missing value equals "" and sorts before any other
            // text.
            return string.Compare(first ?? string.Empty, second ?? string.Empty, StringComparison.OrdinalIgnoreCase);
        }
    }
}
