using System;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc
{
    public static partial class PropertiesHelper
    {
        /// <summary>
        /// A user selector holding the member by its id; no member (an empty id) is no value.
        /// </summary>
        public static SimpleInteractionItemModel CreateUserSelectProperty(string name, string label, string groupName, SimpleSecurityMemberModel value, string description, int tabOrder, ItemScope scope = DefaultScope)
        {
            return CreateUserSelectProperty(name, label, groupName, value.Id == Guid.Empty ? string.Empty : value.Id.ToString(), description, tabOrder, scope);
        }
    }
}
