namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// Indicates the behavior to continue with the workflow when having multiple users
	/// </summary>
	[Serializable]
	public enum MultiResponseContinueBehavior
	{
		/// <summary>
		/// As soon as someone had responded, your workflow will continue.
		/// </summary>
		FirstQuestionAnswered,
		/// <summary>
		/// Workflow will continue when all the users ordered have replied.
		/// </summary>
		AllQuestionsAnswered,
		/// <summary>
		/// Continue as soon as X number of user has responded.
		/// </summary>
		/// <remarks>
		/// If the workflow ends before the amount of needed replies is reached, the workflow with throw an exception that it can't be continued.
		/// </remarks>
		AtLeastXUsersHasAnswered,
		/// <summary>
		/// Continue as soon as X percentage of user has responded.
		/// </summary>
		/// <remarks>
		/// If the workflow ends before the amount of needed replies is reached, the workflow with throw an exception that it can't be continued.
		/// </remarks>
		AtLeastXUsersPercentageHasAnswered,
		// The BPMN user task run time's names for the members above.
		Any = FirstQuestionAnswered,
		All = AllQuestionsAnswered,
		Number = AtLeastXUsersHasAnswered,
		Percentage = AtLeastXUsersPercentageHasAnswered
	}
}
