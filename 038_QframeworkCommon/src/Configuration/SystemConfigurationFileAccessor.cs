using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;
using Qframework.Common.Exceptions;
using Qframework.Common.Properties;

namespace Qframework.Common.Configuration
{
	/// <summary>
	/// Reads the system configuration from one XML file: SystemParameters and CustomParameters hold
	/// Parameter elements (name, value, defaultValue, useDefaultValue, configuration), ExternalServices
	/// holds Service elements by name, CustomAttachmentProperties holds Property elements by key;
	/// every other child of the root is a section.
	/// </summary>
	public class SystemConfigurationFileAccessor : ISystemConfigurationAccessor
	{
		private string path;
		private XmlDocument configuration;

		public SystemConfigurationFileAccessor(string fileName)
		{
			SetConfigurationFilePath(fileName);
		}

		public void SetConfigurationFilePath(string path)
		{
			this.path = path;
			Initialize();
		}

		public void Initialize()
		{
			var document = new XmlDocument();
			// The reader is closed before the new document is swapped in. If loading fails, the
			// previous configuration stays in place.
			using (XmlReader reader = XmlReader.Create(path, XmlHelper.GetReaderSettings()))
			{
				document.Load(reader);
			}
			configuration = document;
		}

		public void SetConfiguration(XmlDocument configuration)
		{
			// This replaces the document in memory only. A later Initialize or Refresh reloads the
			// file and drops it.
			this.configuration = configuration;
		}

		public XmlDocument GetConfiguration()
		{
			return configuration;
		}

		public XmlNode GetSectionSingleNode(string sectionName)
		{
			return configuration.DocumentElement.SelectSingleNode(sectionName);
		}

		public XmlNodeList GetSection(string sectionName)
		{
			// Returns the children of the matching elements. GetSectionSingleNode returns the
			// element itself.
			return configuration.DocumentElement.SelectNodes(sectionName + "/*");
		}

		public XmlNodeList GetSections(string sectionName)
		{
			return configuration.DocumentElement.SelectNodes(sectionName);
		}

		public XmlNode GetSystemParameterNode(string name)
		{
			return configuration.DocumentElement.SelectSingleNode("SystemParameters/Parameter[@name='" + name + "']");
		}

		public XmlNode GetCustomParameterNode(string name)
		{
			return configuration.DocumentElement.SelectSingleNode("CustomParameters/Parameter[@name='" + name + "']");
		}

		public XmlNode GetCustomAttachmentPropertyNode(string key)
		{
			return configuration.DocumentElement.SelectSingleNode("CustomAttachmentProperties/Property[@key='" + key + "']");
		}

		public XmlNode GetExternalServiceConfigurationNode(string serviceName)
		{
			XmlNode node = configuration.DocumentElement.SelectSingleNode("ExternalServices/Service[@name='" + serviceName + "']");
			// Unlike the other lookups, a missing service throws instead of returning null.
			if (node == null)
				throw new TechnicalException(string.Format(CultureInfo.CurrentCulture, Resources.ServiceConfigurationNotFound, serviceName));
			return node;
		}

		public SystemParameterMessage GetSystemParameterMessage(string name)
		{
			XmlNode node = GetSystemParameterNode(name);
			return node == null ? null : ToMessage(node);
		}

		public string GetSystemParameter(string name, string defaultValue)
		{
			SystemParameterMessage parameter = GetSystemParameterMessage(name);
			if (parameter == null)
				return defaultValue;
			// When useDefaultValue is set, defaultValue wins over value. Only an absent parameter
			// falls back to the caller's default.
			return parameter.UseDefaultValue ? parameter.DefaultValue : parameter.ParameterValue;
		}

		public bool GetSystemParameter(string name, bool defaultValue)
		{
			string value = GetSystemParameter(name, (string)null);
			// An absent or empty value gives the caller's default; any other text goes to
			// ParseBoolean.
			return string.IsNullOrEmpty(value) ? defaultValue : GlobalizationHelper.ParseBoolean(value);
		}

		public int GetSystemParameter(string name, int defaultValue)
		{
			string value = GetSystemParameter(name, (string)null);
			// Parsed with the invariant culture, so the file reads the same on every locale. A
			// value that is not an integer throws.
			return string.IsNullOrEmpty(value) ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}

		public string GetCustomParameter(string name)
		{
			return XmlHelper.GetAttributeValue(GetCustomParameterNode(name), "value");
		}

		public Dictionary<string, SystemParameterMessage> GetAllSystemParametersDictionary()
		{
			// ToDictionary throws if two Parameter elements share a name.
			return GetFileSystemParameters().ToDictionary(p => p.Name);
		}

		public List<SystemParameterMessage> GetFileSystemParameters()
		{
			return configuration.DocumentElement.SelectNodes("SystemParameters/Parameter").Cast<XmlNode>().Select(ToMessage).ToList();
		}

		public void Refresh(string name)
		{
			// Reloads the whole file, whatever name is given.
			Initialize();
		}

		/// <summary>
		/// The pepper mixed into token encryption, or empty where the installation has none.
		/// </summary>
		public string GetTokenEncryptionPepperOrEmpty()
		{
			// An absent parameter gives an empty string, never null.
			return GetSystemParameter("TokenEncryptionPepper", string.Empty);
		}

		private static SystemParameterMessage ToMessage(XmlNode node)
		{
			return new SystemParameterMessage
			{
				Name = XmlHelper.GetAttributeValue(node, "name"),
				ParameterValue = XmlHelper.GetAttributeValue(node, "value"),
				DefaultValue = XmlHelper.GetAttributeValue(node, "defaultValue"),
				UseDefaultValue = XmlHelper.GetAttributeValue(node, "useDefaultValue", false),
				Configuration = XmlHelper.GetAttributeValue(node, "configuration")
			};
		}
	}
}
