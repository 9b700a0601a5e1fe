/*
 * Lists the two logical connectives, And and Or, as a serializable enum.
 */
namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	[Serializable]
	public enum LogicOperator
	{
		And,
		Or
	}
}
