namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// Maps a data item or a role of a flow to one of the flow it starts.
	/// </summary>
	[Serializable]
	public class ItemMapping
	{
	}
}
