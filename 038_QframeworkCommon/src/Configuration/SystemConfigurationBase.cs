using System;
using System.Security.Cryptography;
using System.Xml;

namespace Qframework.Common.Configuration
{
	/// <summary>
	/// Process-wide system configuration: one accessor, set by Initialize, serves every instance.
	/// </summary>
	public abstract class SystemConfigurationBase
	{
		public const string SystemPublicKeySection = "SystemPublicKey";

		private static ISystemConfigurationAccessorBase accessor;

		protected static ISystemConfigurationAccessorBase Accessor
		{
			get { return accessor; }
		}

		public virtual void Initialize(ISystemConfigurationAccessorBase configurationAccessor)
		{
			accessor = configurationAccessor;
		}

		public XmlNode GetSectionSingleNode(string sectionName)
		{
			return accessor.GetSectionSingleNode(sectionName);
		}

		/// <summary>
		/// The folder the running program was installed in.
		/// </summary>
		public static string GetInstallationPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory;
		}

		/// <summary>
		/// The public half of the system key pair, which signs the configuration files.
		/// </summary>
		public static RSA GetSystemPublicKey()
		{
			RSA rsa = RSA.Create();
			rsa.FromXmlString(accessor.GetSectionSingleNode(SystemPublicKeySection).InnerXml);
			return rsa;
		}
	}
}
