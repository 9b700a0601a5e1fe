namespace Fennorix.Steps.Configuration
{
	using System;
	using System.Xml.Serialization;

	/// <summary>
	/// Maps a named parameter to an application data item or a template parameter.
	/// </summary>
	[Serializable]
	public class ParameterMapping
	{
		[XmlAttribute]
		public string ParameterName { get; set; }

		[XmlAttribute]
		public Guid DataId { get; set; }

		[XmlAttribute]
		public Guid TemplateParameterId { get; set; }
	}
}
