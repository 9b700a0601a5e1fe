namespace Fennorix.Steps.Configuration.ItemConfiguration
{
	using System;

	/// <summary>
	/// The settings of one ordered group of a step form.
	/// </summary>
	[Serializable]
	public class OrderedGroupConfig
	{
	}
}
