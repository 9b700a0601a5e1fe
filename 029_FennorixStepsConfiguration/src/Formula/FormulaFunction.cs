namespace Fennorix.Steps.Configuration.Formula
{
	/// <summary>
	/// Defines a function to elaborate a formula
	/// </summary>
	public enum FormulaFunction
	{
		None,
		Sum,
		Count,
		Average,
		Max,
		Min,
		/// <summary>
		/// Explicit values: GetYear 6, GetMonth 7, GetDay 8, GetHour 9. The following members
		/// continue to Trim = 17.
		/// </summary>
		GetDay = 8,
		GetMonth = 7,
		GetYear = 6,
		GetHour = 9,
		GetMinutes,
		GetSeconds,
		Left,
		Right,
		Mid,
		LeftTrim,
		RightTrim,
		Trim,
		// Members used by the formula evaluators.
		AllTrim,
		GetMinute,
		GetSecond,
		GetNumber,
		Maximum,
		Middle,
		Unknown,
		AddDays,
		AddHours,
		AddMinutes,
		AddMonths,
		AddSeconds,
		AddYears,
		Avg,
		Day,
		Default,
		Hour,
		LTrim,
		Minute,
		Month,
		RTrim,
		Second,
		Year
	}
}
