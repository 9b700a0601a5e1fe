using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The column catalog and the package items the settings pages read.
    /// </summary>
    public partial class PackageActions
    {
        /// <summary>
        /// The system columns a list can show (or filter on): every column type but the placeholders of
        /// the application data and template role columns.
        /// </summary>
        public List<ListColumnType> GetColumnTypes(ViewType viewType, bool onlyFilters, bool includeMultivalued)
        {
            var nonSearchable = onlyFilters ? ListColumnHelper.GetNonSearchableColumnTypes() : new List<ListColumnType>();
            return Enum.GetValues(typeof(ListColumnType)).Cast<ListColumnType>()
                .Where(c => !c.ToString().StartsWith("Process") && !c.ToString().StartsWith("Custom") && !nonSearchable.Contains(c)).ToList();
        }

        /// <summary>
        /// The list a column's values come from, by the item its name begins with.
        /// </summary>
        public ViewType GetColumnListItemType(ListColumnType columnType)
        {
            string name = columnType.ToString();
            foreach (var item in new[] { ViewType.TemplatesVersions, ViewType.Flows, ViewType.Tasks, ViewType.Notifications, ViewType.Actions })
                if (name.StartsWith(item.ToString().TrimEnd('s')))
                    return item;
            return ViewType.Summary;
        }

        /// <summary>
        /// The list a KPI counts: the list of its name, current or not.
        /// </summary>
        public ViewType GetListType(KpiType kpiType)
        {
            return Enum.TryParse(kpiType.ToString().Replace("Current", ""), out ViewType viewType) ? viewType : ViewType.Summary;
        }

        public ViewType GetListType(ChartType chartType)
        {
            return ListColumnHelper.GetListType(chartType);
        }

        public async Task<DataTable> GetTemplateDataWholeBranch(Guid packageId, string dataType)
        {
            var request = new PackageDataRequest { PackageId = packageId };
            if (!string.IsNullOrEmpty(dataType))
                request.DataTypes = new List<string> { dataType };
            return (await SessionManager.Connector.PutAsync<TemplateDataMessage>("GetTemplateDataWholeBranch", request)).TemplateData;
        }

        public async Task<DataTable> GetTemplateRolesWholeBranch(Guid packageId)
        {
            return (await SessionManager.Connector.GetAsync<TemplateRoleMessage>("GetTemplateRolesWholeBranch", new { packageId })).TemplateRole;
        }

        public Task<PackageRequestResponse> GetSimplePackageItemAsync(Guid packageId)
        {
            return SessionManager.Connector.GetAsync<PackageRequestResponse>("GetPackageBasicInfo", new { packageId });
        }
    }
}
