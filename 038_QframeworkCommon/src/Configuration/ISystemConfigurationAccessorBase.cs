/*
 * Declares the contract for reaching configuration kept as an XML document: set its file path,
 * read or replace the whole document, or fetch one section node by name.
 */
using System.Xml;

namespace Qframework.Common.Configuration
{
	#region ISystemConfigurationAccessor (Main block)

	public interface ISystemConfigurationAccessorBase
	{
		#region Methods

		void SetConfigurationFilePath(string path);

		XmlNode GetSectionSingleNode(string sectionName);

		void SetConfiguration(XmlDocument configuration);

		XmlDocument GetConfiguration();

		#endregion Methods

	}

	#endregion ISystemConfigurationAccessorBase block

}
