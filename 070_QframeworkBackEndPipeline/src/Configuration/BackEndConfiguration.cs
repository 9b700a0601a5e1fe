using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Xml;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.BackEnd.Pipeline.Properties;

namespace Qframework.BackEnd.Pipeline.Configuration
{
	/// <summary>
	/// The back-end configuration file: sections actionHandlersRegistry, pipelinesRegistry and
	/// actions under the root, the whole document signed (XML signature) with the system key.
	/// </summary>
	public class BackEndConfiguration
	{
		private readonly XmlDocument document;

		private BackEndConfiguration(XmlDocument document)
		{
			this.document = document;
		}

		public static BackEndConfiguration Instance { get; private set; }

		/// <summary>
		/// Loads the file and refuses it unless its signature checks with the public key.
		/// </summary>
		public static void Initialize(string path, RSA publicKey)
		{
			var document = new XmlDocument();
			using (XmlReader reader = XmlReader.Create(path, XmlHelper.GetReaderSettings()))
			{
				document.Load(reader);
			}
			XmlNodeList signatures = document.GetElementsByTagName("Signature", SignedXml.XmlDsigNamespaceUrl);
			if (signatures.Count != 1)
				throw new TechnicalException(Resources.BadConfigSignature);
			var signedXml = new SignedXml(document);
			signedXml.LoadXml((XmlElement)signatures[0]);
			if (!signedXml.CheckSignature(publicKey))
				throw new TechnicalException(Resources.BadConfigSignature);
			Instance = new BackEndConfiguration(document);
		}

		public XmlNodeList GetSection(string sectionName)
		{
			return document.DocumentElement.SelectNodes(sectionName + "/*");
		}

		public XmlNode GetSectionSingleNode(string sectionName)
		{
			return document.DocumentElement.SelectSingleNode(sectionName);
		}

		public XmlNode GetActionXmlInfo(string actionName)
		{
			foreach (XmlNode action in GetSection("actions"))
				if (action.Attributes?["name"]?.Value == actionName)
					return action;
			return null;
		}
	}
}
