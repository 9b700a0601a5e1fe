namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// XThreadsEnded relies on a separate count of ended threads.
	/// </summary>
	[Serializable]
	public enum JoinContinueBehaviour
	{
		AllThreadsEnded,
		XThreadsEnded,
		SelectedThreadsEnded,
		// Members used by the BPMN gateway configuration and run time.
		Any,
		Particular,
		NumberOfThreads,
		WaitAll
	}
}
