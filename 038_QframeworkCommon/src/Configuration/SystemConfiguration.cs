using System;
using System.Xml;

namespace Qframework.Common.Configuration
{
	public class SystemConfiguration : SystemConfigurationBase
	{
		public const string SecurityKeysSection = "SecurityKeys";

		public static SystemConfiguration Instance { get; } = new SystemConfiguration();

		/// <summary>
		/// A named secret of the installation, stored in base64.
		/// </summary>
		public byte[] GetSecurityKey(string name)
		{
			// The name must equal the name attribute of a Key element in the SecurityKeys section.
			XmlNode key = GetSectionSingleNode(SecurityKeysSection).SelectSingleNode("Key[@name='" + name + "']");
			// Surrounding whitespace is trimmed first. Text that is not base64 throws a
			// FormatException.
			return Convert.FromBase64String(key.InnerText.Trim());
		}

		public XmlNode GetExternalServiceConfigurationNode(string serviceName)
		{
			return ((ISystemConfigurationAccessor)Accessor).GetExternalServiceConfigurationNode(serviceName);
		}
	}
}
