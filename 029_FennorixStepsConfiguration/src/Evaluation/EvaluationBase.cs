namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// Base of the conditions a gateway evaluates to choose its next steps.
	/// </summary>
	[Serializable]
	[XmlInclude(typeof(VoidEvaluation))]
	[XmlInclude(typeof(ComparisonEvaluation))]
	[XmlInclude(typeof(LogicEvaluation))]
	public abstract class EvaluationBase
	{
	}
}
