/*
 * Declares what a configuration accessor exposes: system parameters read as bool, int or string
 * with a caller-supplied default, custom parameters, raw XML nodes and sections, parameter
 * messages, refresh by name and a token encryption pepper.
 */
using System.Collections.Generic;
using System.Configuration;
using System.Security.Principal;
using System.Web;
using System.Xml;
using System.Xml.Schema;

namespace Qframework.Common.Configuration
{
    /// <summary>
    /// Implementers must also supply every member of ISystemConfigurationAccessorBase.
    /// </summary>
    public interface ISystemConfigurationAccessor: ISystemConfigurationAccessorBase
    {
        /// <summary>
        /// The default's compile-time type selects the overload: passing 5 calls the int version,
        /// passing "x" the string one.
        /// </summary>
        bool GetSystemParameter(string name, bool defaultValue);
        int GetSystemParameter(string name, int defaultValue);
        string GetSystemParameter(string name, string defaultValue);
        string GetCustomParameter(string name);

        void Initialize();
        System.Xml.XmlDocument GetConfiguration();

        XmlNode GetCustomAttachmentPropertyNode(string key);
        XmlNode GetCustomParameterNode(string name);
        XmlNode GetExternalServiceConfigurationNode(string serviceName);
        XmlNode GetSystemParameterNode(string name);
        XmlNodeList GetSection(string sectionName);
        XmlNodeList GetSections(string sectionName);
        Dictionary<string, SystemParameterMessage> GetAllSystemParametersDictionary();
        List<SystemParameterMessage> GetFileSystemParameters();
        SystemParameterMessage GetSystemParameterMessage(string name);
        void Refresh(string name);

        string GetTokenEncryptionPepperOrEmpty();
    }
}
