/*
 * Enumerates six serializable conditions on how users answered, numbered 0 through 5 in
 * declaration order.
 */
namespace Fennorix.Steps.Configuration.Evaluation
{
	using System;

	[Serializable]
	public enum ResponseCondition
	{
		SomeUserHadAnswered,
		AllTheUsersHadAnswered,
		NoneOfTheUsersHadAnswered,
		XUsersHadAnswered,
		XUsersPercentageHadAnswered,
		MostSelectedAnswerWas
	}
}
