using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BPM.Mvc.Models.Item;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The lookups of the designer's pickers: security roles, users and the system
    /// template roles.
    /// </summary>
    public partial class BackendActions
    {
        public Task<List<SimpleSecurityRoleModel>> GetSecurityRoles(string search)
        {
            return new SecurityActions(SessionManager).GetSecurityRoles(search);
        }

        public Task<List<SimpleSecurityMemberModel>> GetUsers(string search)
        {
            return new DataSourceActions(SessionManager).GetSecurityMembers(search, false);
        }

        public async Task<List<TemplateBrowsableItemModel>> GetTemplateSystemRoles()
        {
            var roles = await SessionManager.Connector.GetAsync<DataSet>("GetTemplateSystemRoles");
            // A DataSet with no tables gives an empty list. Id must be a string holding a Guid, or
            // the row throws. Name or Description becomes null when it is DBNull or not a string.
            return roles.Tables.Count == 0 ? new List<TemplateBrowsableItemModel>() : roles.Tables[0].Select()
                .Select(row => new TemplateBrowsableItemModel { Id = new Guid((string)row["Id"]), Name = row["Name"] as string, Description = row["Description"] as string }).ToList();
        }
    }
}
