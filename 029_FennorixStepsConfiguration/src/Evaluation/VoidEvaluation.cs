namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	/// <summary>
	/// The condition of a branch that has none set.
	/// </summary>
	[Serializable]
	public class VoidEvaluation : EvaluationBase
	{
	}
}
