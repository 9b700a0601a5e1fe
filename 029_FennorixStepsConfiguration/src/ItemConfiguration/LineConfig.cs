namespace Fennorix.Steps.Configuration.ItemConfiguration
{
	using System;

	/// <summary>
	/// The scope settings of one line of a step form.
	/// </summary>
	[Serializable]
	public class LineConfig
	{
	}
}
