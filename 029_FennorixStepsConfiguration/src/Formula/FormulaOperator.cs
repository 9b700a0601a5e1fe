namespace Fennorix.Steps.Configuration.Formula
{
	/// <summary>
	/// Gets or sets the operators to use in the formula
	/// </summary>
	public enum FormulaOperator
	{
		None,
		And,
		Or,
		Equals,
		Add,
		/// <summary>
		/// AddDay through AddYear are 9-14. Substract restarts at 5, and Muliply, Divide and Module
		/// are 6-8.
		/// </summary>
		AddDay = 9,
		AddHour = 10,
		AddMinutes = 11,
		AddMonth = 12,
		AddSeconds = 13,
		AddYear = 14,
		Substract = 5,
		Muliply,
		Divide,
		Module,
		// Members used by the formula evaluators and the formula designer.
		Not = 15,
		Subtract,
		Multiply,
		Unknown,
		LogicalAnd,
		LogicalOr,
		Modulus,
		AddDays,
		AddHours,
		AddMonths,
		AddYears,
		Default,
		Union,
		Except
	}
}
