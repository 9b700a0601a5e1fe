namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// Base of every step configuration, stored with the template step as XML. The name and the
	/// description are the ones the designer shows on the step.
	/// </summary>
	[Serializable]
	public abstract class StepConfigBase
	{
		/// <summary>
		/// The connectors a step leaves through on its normal path, named by their location on the
		/// shape. Error, timeout and sub-process connectors are not among them.
		/// </summary>
		private static readonly string[] StandardConnectorNames =
		{
			"Undefined", "Top", "TopRight", "Right", "BottomRight", "Bottom", "BottomLeft", "Left", "TopLeft", "North", "South"
		};

		protected StepConfigBase()
		{
		}

		public string Name { get; set; }

		public string Description { get; set; }

		/// <summary>
		/// A new array each call, so a caller may change it freely.
		/// </summary>
		public static string[] GetAllStandardConnectorNames()
		{
			return (string[])StandardConnectorNames.Clone();
		}
	}
}
