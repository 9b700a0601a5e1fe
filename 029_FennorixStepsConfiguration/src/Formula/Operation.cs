namespace Fennorix.Steps.Configuration.Formula
{
	using System;

	/// <summary>
	/// One operation of a formula step: the operator applied to the operands, and the data item or
	/// role that receives the result.
	/// </summary>
	[Serializable]
	public class Operation
	{
		public Guid ReturnValue { get; set; }

		public FormulaOperator Operator { get; set; }

		public Operand FirstOperand { get; set; }

		public Operand SecondOperand { get; set; }
	}
}
