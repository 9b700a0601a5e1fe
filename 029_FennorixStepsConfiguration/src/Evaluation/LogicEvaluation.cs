namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// Conditions joined by And or Or.
	/// </summary>
	[Serializable]
	public class LogicEvaluation : EvaluationBase
	{
		public LogicOperator Operator { get; set; }

		public List<EvaluationBase> Evaluations { get; set; } = new List<EvaluationBase>();
	}
}
