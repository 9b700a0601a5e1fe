using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.DataSource.Configuration;
using Fennorix.BusinessLayer.Models.DataSource;
using Qframework.BusinessLayer.Messages.DataSource;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The values of a data domain's source, as the default-value panel lists them.
    /// </summary>
    public partial class BackendActions
    {
        /// <summary>
        /// The rows of the domain's source, its parameters the dependencies' values of the given instance;
        /// null when the source gives no table.
        /// </summary>
        public QueryResultModel GetDomainDataSourceData(DataDomainModel domain, Dictionary<string, TemplateDataModel> dependenciesValue, int instance, bool isArray)
        {
            var request = new DomainDataSourceModel { DomainId = domain.Id };
            foreach (var dependency in dependenciesValue ?? new Dictionary<string, TemplateDataModel>())
                request.Parameters[dependency.Key] = dependency.Value?.DefaultValues.FirstOrDefault(v => v.Instance == instance)?.Value;
            var response = SessionManager.Connector.Put<DataSourceResponse>("GetDomainDataSourceData", request);
            var table = response?.Data?.Tables.Count > 0 ? response.Data.Tables[0] : null;
            return table == null ? null : new QueryResultModel
            {
                Rows = table.Rows.Cast<DataRow>().Select(row => table.Columns.Cast<DataColumn>().ToDictionary(column => column.ColumnName, column => row[column])).ToList()
            };
        }

        /// <summary>
        /// The text of a row's field the source command's index names.
        /// </summary>
        public string GetStringFromSource(Dictionary<string, object> row, DataSourceConfigBase source, SourceCommandFieldIndexEnum index)
        {
            return row.Values.ElementAtOrDefault((int)index)?.ToString();
        }
    }
}
