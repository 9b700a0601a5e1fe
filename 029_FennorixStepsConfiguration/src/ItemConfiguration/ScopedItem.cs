namespace Fennorix.Steps.Configuration.ItemConfiguration
{
	using System;

	/// <summary>
	/// The scope (visibility, editability) of one data item or role in a user step.
	/// </summary>
	[Serializable]
	public class ScopedItem
	{
	}
}
