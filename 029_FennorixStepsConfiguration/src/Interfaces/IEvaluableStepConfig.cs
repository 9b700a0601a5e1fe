namespace Fennorix.Steps.Configuration.Interfaces
{
	using Qframework.Common.Collections;
	using System.Collections.Generic;

	/// <summary>
	/// IEvaluableStepConfig is a step whose user responses decide how the workflow continues.
	/// ContinueBehaviorNumber is read only for the X-based behaviors.
	/// </summary>
	public interface IEvaluableStepConfig
	{
		/// <summary>
		/// Gets the posible responses from the user
		/// </summary>
		Dictionary<string, string> Responses { get; set; }

		/// <summary>
		/// Gets the action to take when multiple user response is true
		/// </summary>	
		MultiResponseContinueBehavior ContinueBehavior { get; set; }

		/// <summary>
		/// Gets the number to indicate the amount of responses or the percentage depending from the behaviour
		/// </summary>		
		int ContinueBehaviorNumber { get; set; }

		/// <summary>
		/// Gets the type of rendering to use to display the answers
		/// </summary>		
		ResponsesDisplayMode ResponseRenderMode { get; set; }
	}
}
