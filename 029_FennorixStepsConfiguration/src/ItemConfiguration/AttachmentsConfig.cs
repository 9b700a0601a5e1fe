namespace Fennorix.Steps.Configuration.ItemConfiguration
{
	using System;

	/// <summary>
	/// The attachment settings of a user step.
	/// </summary>
	[Serializable]
	public class AttachmentsConfig
	{
	}
}
