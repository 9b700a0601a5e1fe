using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Mvc.Actions;
using Qframework.Common;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.SAM.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's system administration operations by name through the session manager's connector.
    /// </summary>
    public class ExtendedPropertiesActions : WebActions
    {
        public ExtendedPropertiesActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<ExtendedPropertyModel>> GetExtendedProperties(SecurityMemberType memberType) =>
            SessionManager.Connector.GetAsync<List<ExtendedPropertyModel>>("GetExtendedProperties", new { memberType });

        public Task<ExtendedPropertyModel> GetExtendedProperty(ExtendedPropertyModel extendedProperty, SecurityMemberType memberType) =>
            SessionManager.Connector.GetAsync<ExtendedPropertyModel>("GetExtendedProperty", new { key = extendedProperty.Key, memberType });

        public Task AddExtendedProperty(ExtendedPropertyModel extendedProperty, SecurityMemberType memberType) =>
            SessionManager.Connector.PostAsync("AddExtendedProperty", new ExtendedPropertyRequestModel { MemberType = memberType, ExtendedProperty = extendedProperty });

        public Task UpdateExtendedProperty(ExtendedPropertyModel extendedProperty, SecurityMemberType memberType) =>
            SessionManager.Connector.PostAsync("UpdateExtendedProperty", new ExtendedPropertyRequestModel { MemberType = memberType, ExtendedProperty = extendedProperty });

        public Task DeleteExtendedProperties(List<CustomPropertyMessage> extendedProperties, SecurityMemberType memberType) =>
            SessionManager.Connector.PostAsync("DeleteExtendedProperties", extendedProperties.Select(p => new ExtendedPropertyRequestModel
            {
                MemberType = memberType, ExtendedProperty = new ExtendedPropertyModel { Key = p.Key, Text = p.Text, Type = p.DataType }
            }).ToList());

        public Task<ExtendedPropertiesLogEntriesModel> GetExtendedPropertyLog(string key, SecurityMemberType memberType) =>
            SessionManager.Connector.GetAsync<ExtendedPropertiesLogEntriesModel>("GetExtendedPropertyLog", new { key, memberType });

        /// <summary>
        /// The log of all properties takes no member type.
        /// </summary>
        public Task<ExtendedPropertiesLogEntriesModel> GetAllExtendedPropertyLog() =>
            SessionManager.Connector.GetAsync<ExtendedPropertiesLogEntriesModel>("GetAllExtendedPropertyLog");
    }
}
