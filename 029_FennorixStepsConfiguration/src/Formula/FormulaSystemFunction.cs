namespace Fennorix.Steps.Configuration.Formula
{
	/// <summary>
	/// Defines a set of system functions
	/// </summary>
	public enum FormulaSystemFunction
	{
		/// <summary>
		/// Retrieves the current date
		/// </summary>
		GetDate,
		/// <summary>
		/// Retrieves the empty value
		/// </summary>
		GetEmptyValue,
		// Members used by the formula evaluators.
		Now,
		Empty,
		Null
	}
}
