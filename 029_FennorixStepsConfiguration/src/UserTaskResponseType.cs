/*
 * Classifies a user task response as not final, final or terminal final.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	[Serializable]
	public enum UserTaskResponseType
	{
		NotFinal,
		Final,
		TerminalFinal
	}
}
