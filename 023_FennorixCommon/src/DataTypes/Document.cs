using System;

namespace Fennorix.Common.DataTypes
{
	/// <summary>
	/// The document data type: a file stored as a value of a flow.
	/// </summary>
	[Serializable]
	public class Document
	{
		public string Name { get; set; }

		public byte[] Content { get; set; }
	}
}
