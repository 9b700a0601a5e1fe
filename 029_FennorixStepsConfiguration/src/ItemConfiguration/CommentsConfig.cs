namespace Fennorix.Steps.Configuration.ItemConfiguration
{
	using System;

	/// <summary>
	/// The comment settings of a user step.
	/// </summary>
	[Serializable]
	public class CommentsConfig
	{
	}
}
