using System;

namespace Qframework.Common.Configuration
{
	/// <summary>
	/// Marked serializable so ObjectToBytes and CloneObject can copy it.
	/// </summary>
	[Serializable]
	public class SystemParameterMessage
	{
		public string Name { get; set; }
		public string ParameterValue { get; set; }
		public string DefaultValue { get; set; }
		public bool UseDefaultValue { get; set; }
		public string Configuration { get; set; }
	}
}
