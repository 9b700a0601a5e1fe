namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;

	/// <summary>
	/// Conditions joined by And or Or.
	/// </summary>
	[Serializable]
	public class LogicEvaluation : EvaluationBase
	{
		public LogicOperator Operator { get; set; }

		[XmlArrayItem(typeof(ComparisonEvaluation)), XmlArrayItem(typeof(LogicEvaluation)), XmlArrayItem(typeof(VoidEvaluation))]
		public List<EvaluationBase> Evaluations { get; set; } = new List<EvaluationBase>();
	}
}
