namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	/// <summary>
	/// A condition that compares two items: a constant value, a flow data item (by template data
	/// id), the response of a step (by template step id) or a template parameter (by name).
	/// </summary>
	[Serializable]
	public class ComparisonEvaluation : EvaluationBase
	{
		public EvaluationItemType FirstItemType { get; set; }

		public string FirstItem { get; set; }

		public EvaluationOperator Operator { get; set; }

		public EvaluationItemType SecondItemType { get; set; }

		public string SecondItem { get; set; }
	}
}
