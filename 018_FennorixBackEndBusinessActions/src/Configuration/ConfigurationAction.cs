using System;
using System.Linq;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.Common.Configuration;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Configuration
{
    /// <summary>
    /// Reads the system and custom parameters of the system configuration.
    /// </summary>
    public class ConfigurationAction : BaseActionWithSession
    {
        public ConfigurationAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// The value of the system parameter named by Item: its default value when it is set to use
        /// it. An unknown name is refused.
        /// </summary>
        public string GetSystemParameter(GenericItemRequest<string> req)
        {
            XmlNode parameter = GetParameter("SystemParameters", req.Item);
            return XmlHelper.GetAttributeValue(parameter, "useDefaultValue", false)
                ? XmlHelper.GetAttributeValue(parameter, "defaultValue")
                : XmlHelper.GetAttributeValue(parameter, "value");
        }

        public string GetCustomParameter(GenericItemRequest<string> req)
        {
            return XmlHelper.GetAttributeValue(GetParameter("CustomParameters", req.Item), "value");
        }

        private static XmlNode GetParameter(string section, string name)
        {
            XmlNode parameters = FennorixSystemConfiguration.Instance.GetSectionSingleNode(section);
            XmlNode parameter = parameters == null ? null : parameters.ChildNodes.OfType<XmlElement>()
                .FirstOrDefault(node => node.Name == "Parameter" && node.GetAttribute("name") == name);
            if (parameter == null)
                throw new FunctionalException(Resources.SystemParameterWithGivenKeyDoesNotExist);
            return parameter;
        }
    }
}
