using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Qframework.Common
{
	/// <summary>
	/// Reads attribute and element values with a default for absent ones, and the safe reader and
	/// writer settings every XML load uses.
	/// </summary>
	public static class XmlHelper
	{
		public static string GetAttributeValue(XmlNode node, string attributeName)
		{
			return GetAttributeValue(node, attributeName, (string)null);
		}

		public static string GetAttributeValue(XmlNode node, string attributeName, string defaultValue)
		{
			// A null node, or a node with no attribute collection such as a text node, gives the
			// default.
			XmlAttribute attribute = node?.Attributes?[attributeName];
			return attribute != null ? attribute.Value : defaultValue;
		}

		public static bool GetAttributeValue(XmlNode node, string attributeName, bool defaultValue)
		{
			string value = GetAttributeValue(node, attributeName, (string)null);
			// An empty or absent attribute gives the default. Any other text must be a boolean, or
			// ParseBoolean throws FunctionalException.
			return string.IsNullOrEmpty(value) ? defaultValue : GlobalizationHelper.ParseBoolean(value);
		}

		public static int GetAttributeValue(XmlNode node, string attributeName, int defaultValue)
		{
			string value = GetAttributeValue(node, attributeName, (string)null);
			// Text that is not a number throws here, while the XElement overload returns the
			// default.
			return string.IsNullOrEmpty(value) ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static string GetAttributeValue(XElement element, string attributeName)
		{
			return element?.Attribute(attributeName)?.Value;
		}

		public static int GetAttributeValue(XElement element, string attributeName, int defaultValue)
		{
			// Parses in the current culture and returns the default for absent or unreadable text.
			return int.TryParse(GetAttributeValue(element, attributeName), out int value) ? value : defaultValue;
		}

		public static string GetValue(XmlNode node, string name)
		{
			return GetValue(node, name, null);
		}

		public static string GetValue(XmlNode node, string name, string defaultValue)
		{
			// name is an XPath expression relative to node. The first match's text is returned,
			// including the text of its descendants.
			XmlNode child = node?.SelectSingleNode(name);
			return child != null ? child.InnerText : defaultValue;
		}

		public static XmlReaderSettings GetReaderSettings()
		{
			return new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
		}

		public static XmlWriterSettings GetWriterSettings()
		{
			return new XmlWriterSettings { Indent = true };
		}
	}
}
