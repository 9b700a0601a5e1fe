namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	/// <summary>
	/// Defines the operators to construct a formula in a firststep
	/// </summary>
	[Serializable]
	public enum EvaluationOperator
	{
		/// <summary>
		/// Calculates if both terms are the same
		/// </summary>
		Equals,
		/// <summary>
		/// Calculates if both terms are not the same
		/// </summary>
		NotEquals,
		/// <summary>
		/// The ordering operators assume both terms are comparable. Equals and NotEquals do not
		/// need that.
		/// </summary>
		Greater,
		GreaterOrEqual,
		Lesser,
		LesserOrEqual
	}
}
