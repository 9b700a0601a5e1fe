using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.BusinessLayer.Multitenancy;
using Fennorix.Common.Configuration;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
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

        /// <summary>
        /// A system parameter read before a session, as GetSystemParameter gives it; null when the
        /// configuration holds none of that name, so that the sites take their default.
        /// </summary>
        public string GetPublicSystemParameter(string name, Guid tenantId)
        {
            try
            {
                return GetSystemParameter(new GenericItemRequest<string> { Item = name });
            }
            catch (FunctionalException)
            {
                return null;
            }
        }

        /// <summary>
        /// The installation's active tenants, which the sites offer at logon.
        /// </summary>
        public List<Tenant> GetActiveTenants()
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetTenantDataAdapter().GetTenants(context).Where(tenant => tenant.IsActive).ToList();
            }
        }

        /// <summary>
        /// The definitions of the extended properties of the tenant's nodes, groups and users.
        /// </summary>
        public ExtendedPropertiesModel GetAllExtendedPropertiesModel()
        {
            using (var context = new DataAccessContext())
            {
                List<SecurityMemberExtendedProperty> properties = DataAdapterFactory.Instance.GetSecurityMemberExtendedPropertyDataAdapter(TenantId).GetAll(context);
                Func<SecurityMemberType, List<ExtendedPropertyModel>> ofType = type => properties.Where(p => p.MemberType == type)
                    .Select(p => new ExtendedPropertyModel { Key = p.Key, Text = p.Text, Type = p.DataType }).ToList();
                return new ExtendedPropertiesModel { NodeProperties = ofType(SecurityMemberType.Computer), GroupProperties = ofType(SecurityMemberType.Group), UserProperties = ofType(SecurityMemberType.User) };
            }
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
