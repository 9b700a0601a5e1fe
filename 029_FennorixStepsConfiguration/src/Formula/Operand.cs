namespace Fennorix.Steps.Configuration.Formula
{
	using System;

	/// <summary>
	/// One operand of a formula operation: a literal value, a data item or role by id, or a system
	/// function, with the function applied to it; Length and StartIndex serve the substring
	/// functions.
	/// </summary>
	[Serializable]
	public class Operand
	{
		public FormulaItemType ItemType { get; set; }

		public string ItemValue { get; set; }

		public Guid ItemId { get; set; }

		public FormulaSystemFunction ItemFunction { get; set; }

		public FormulaFunction Function { get; set; }

		public int Length { get; set; }

		public int StartIndex { get; set; }
	}
}
