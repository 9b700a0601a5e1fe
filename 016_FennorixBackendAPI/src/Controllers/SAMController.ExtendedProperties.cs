using Fennorix.Backend.API.Filters;
using Fennorix.BackEnd.BusinessActions.Configuration;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Qframework.Common;
using System.Collections.Generic;
using System.Web.Http;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The system admin site's ExtendedProperties pages: the definitions of the extended properties of the
    /// tenant's users, groups and nodes, read, added, updated, deleted and their log; and its services
    /// status list, the services registered with the installation.
    /// </summary>
    public partial class SAMController
    {
        /// <summary>
        /// Reads need View, adding needs Add, updates and deletes need Modification, and logs need
        /// Monitoring.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.View)]
        public List<ExtendedPropertyModel> GetExtendedProperties(SecurityMemberType memberType)
        {
            return new ExtendedPropertyAction(this.ActionId).GetExtendedProperties(memberType);
        }

        /// <summary>
        /// Looked up by key within the given member type.
        /// </summary>
        [HttpGet]
        [Session(ToolOperation.View)]
        public ExtendedPropertyModel GetExtendedProperty(string key, SecurityMemberType memberType)
        {
            return new ExtendedPropertyAction(this.ActionId).GetExtendedProperty(key, memberType);
        }

        [HttpPost]
        [Session(ToolOperation.Add)]
        public void AddExtendedProperty(ExtendedPropertyRequestModel request)
        {
            new ExtendedPropertyAction(this.ActionId).AddExtendedProperty(request);
        }

        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void UpdateExtendedProperty(ExtendedPropertyRequestModel request)
        {
            new ExtendedPropertyAction(this.ActionId).UpdateExtendedProperty(request);
        }

        /// <summary>
        /// Takes a list so several definitions go in one call; it is guarded by Modification.
        /// </summary>
        [HttpPost]
        [Session(ToolOperation.Modification)]
        public void DeleteExtendedProperties(List<ExtendedPropertyRequestModel> request)
        {
            new ExtendedPropertyAction(this.ActionId).DeleteExtendedProperties(request);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public ExtendedPropertiesLogEntriesModel GetExtendedPropertyLog(string key, SecurityMemberType memberType)
        {
            return new ExtendedPropertyAction(this.ActionId).GetExtendedPropertyLog(key, memberType);
        }

        [HttpGet]
        [Session(ToolOperation.Monitoring)]
        public ExtendedPropertiesLogEntriesModel GetAllExtendedPropertyLog()
        {
            // The whole log is requested from the same action call, with a null key and
            // SecurityMemberType.Unknown.
            return new ExtendedPropertyAction(this.ActionId).GetExtendedPropertyLog(null, SecurityMemberType.Unknown);
        }

        [HttpGet]
        [Session(ToolOperation.View)]
        public List<ServiceInfoModel> GetRegisteredServices()
        {
            // A different action, under the same View right as the property reads.
            return new RegisteredServiceAction(this.ActionId).GetRegisteredServices();
        }
    }
}
