using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Models.DataSource;
using Qframework.BusinessLayer.Messages.DataSource;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The items of a data domain's source and the security members, as the portal's pickers read
    /// them (GetDomainDataSourceData, GetDataSourceItemDescription, GetSecurityMembers).
    /// </summary>
    public partial class DataSourceActions
    {
        /// <summary>
        /// The items whose text holds the search text, or, by id, whose key is it.
        /// </summary>
        public async Task<DataSet> GetDomainDataSourceData(Guid domainId, string search, bool byId, List<KeyValuePair<string, string>> dependencies, Guid? versionId = null)
        {
            var model = new DomainDataSourceModel { DomainId = domainId, FilterIdString = byId ? search : null, FilterDescriptionString = byId ? null : search };
            foreach (var dependency in dependencies ?? new List<KeyValuePair<string, string>>())
                model.Parameters[dependency.Key] = dependency.Value;
            return (await SessionManager.Connector.PutAsync<DataSourceResponse>("GetDomainDataSourceData", model)).Data;
        }

        public Task<DataSet> GetDomainDataSourceDataAsync(Guid domainId, List<KeyValuePair<string, string>> dependencies, string filterId = null, Guid? versionId = null)
        {
            return GetDomainDataSourceData(domainId, string.IsNullOrEmpty(filterId) ? null : filterId, true, dependencies, versionId);
        }

        public async Task<DataRow[]> GetDomainDataSourceDataById(Guid domainId, string search, Guid? versionId = null)
        {
            return (await GetDomainDataSourceData(domainId, search, true, null, versionId)).Tables[0].Select();
        }

        public Task<string> GetDataSourceItemDescriptionAsync(Guid domainId, string value, List<KeyValuePair<string, string>> dependencies, Guid? versionId = null)
        {
            var model = new DataSourceItemDescriptionModel { DomainId = domainId, Value = value };
            foreach (var dependency in dependencies ?? new List<KeyValuePair<string, string>>())
                model.Parameters[dependency.Key] = dependency.Value;
            return SessionManager.Connector.PutAsync<string>("GetDataSourceItemDescription", model);
        }

        /// <summary>
        /// The enabled members whose name holds the search text; only users when the picker takes
        /// one value.
        /// </summary>
        public Task<List<SimpleSecurityMemberModel>> GetSecurityMembers(string search, bool isMultivalued)
        {
            return SessionManager.Connector.GetAsync<List<SimpleSecurityMemberModel>>("GetSecurityMembers", new { search, isMultivalued });
        }

        /// <summary>
        /// The members of a SecurityMemberMessage as the Backend API answers it.
        /// </summary>
        public static List<SimpleSecurityMemberModel> ToMembers(DataSet message)
        {
            return message.Tables.Count == 0 ? new List<SimpleSecurityMemberModel>() : message.Tables[0].Select().Select(row => new SimpleSecurityMemberModel(new Guid((string)row["MemberId"]), row["Name"] as string, row["Description"] as string,
                Flag(row, "IsWorkQueue") ? SecurityMemberType.WorkQueue : Flag(row, "IsNode") ? SecurityMemberType.OrganizationNode : Flag(row, "IsGroup") ? SecurityMemberType.Group : SecurityMemberType.User)
            { Email = row.Table.Columns.Contains("Email") ? row["Email"] as string : null }).ToList();
        }

        private static bool Flag(DataRow row, string column)
        {
            return row.Table.Columns.Contains(column) && row[column] is bool flag && flag;
        }
    }
}
