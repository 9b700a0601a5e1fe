namespace Fennorix.Steps.Configuration
{
	using System;

	/// <summary>
	/// Maps a data item or a role of a flow to one of the flow it starts.
	/// </summary>
	[Serializable]
	public class ItemMapping
	{
		/// <summary>
		/// The item of the flow that starts the other.
		/// </summary>
		public Guid SourceId { get; set; }

		/// <summary>
		/// The item of the flow started.
		/// </summary>
		public Guid TargetId { get; set; }
	}
}
