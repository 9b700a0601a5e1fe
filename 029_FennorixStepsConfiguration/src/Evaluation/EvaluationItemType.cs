namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	/// <summary>
	/// Defines the type item 
	/// </summary>
	[Serializable]
	public enum EvaluationItemType
	{
		/// <summary>
		/// Use a literal value
		/// </summary>
		Value,
		/// <summary>
		/// Retrieve data from system
		/// </summary>
		ApplicationData,
		/// <summary>
		/// Retreive the response of the last step
		/// </summary>
		StepResponse,
		/// <summary>
		/// Retrieve the current parameter value in workitem
		/// </summary>
		ApplicationParameter
	}
}
