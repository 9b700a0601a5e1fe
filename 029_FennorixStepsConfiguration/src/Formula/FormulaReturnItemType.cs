namespace Fennorix.Steps.Configuration.Formula
{
	/// <summary>
	/// Defines what value will be retrieved after executing the formula
	/// </summary>
	public enum FormulaReturnItemType
	{
		/// <summary>
		/// Stores the value in a application variable
		/// </summary>
		ApplicationData,
		/// <summary>
		/// Stores the value in the next step
		/// </summary>
		TemplateRole
	}
}
