namespace Fennorix.Steps.Configuration.Formula
{
	/// <summary>
	/// Defines what is allowed to set in a formula item. Data is allowed to set in a formula to compare with or to modify.
	/// </summary>
	public enum FormulaItemType
	{
		/// <summary>
		///Uses a literal value in the formula
		/// </summary>
		Value,
		/// <summary>
		/// Retrieves data from the system to assign in the formula
		/// </summary>
		ApplicationData,
		/// <summary>
		/// Execute a function to calculate the value
		/// </summary>
		Function,
		/// <summary>
		///  Uses a value from the next step
		/// </summary>
		TemplateRole,
		// Members used by the formula evaluators and the formula designer.
		Constant,
		Field,
		Role,
		Data,
		Static,
		System,
		StepField
	}
}
