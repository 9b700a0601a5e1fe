using System;

namespace Qframework.Common.Exceptions
{
	/// <summary>
	/// A data operation that must run in a transaction was called on a context without one.
	/// </summary>
	[Serializable]
	public class TransactionRequiredException : TechnicalException
	{
	}
}
