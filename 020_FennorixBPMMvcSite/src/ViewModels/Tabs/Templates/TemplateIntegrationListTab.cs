/*
 * Builds part of a partial view model for a tab that lists template integrations.
 * AddIntegrationTable turns TemplateIntegrationModel objects into dictionary rows, sets
 * client-side table options and adds the table to Properties. GetTableColumns declares the
 * matching columns. Only Name and Description are visible; the other seven row keys sit in hidden
 * columns.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateIntegrationListTab : TabList
    {
        /// <summary>
        /// Builds the Integrations table the same way as the other tabs, then sets display options
        /// on it directly. These assignments run after CreateTable, so they replace any values
        /// CreateTable gave those properties.
        /// </summary>
        private void AddIntegrationTable(bool isEditable, List<TemplateIntegrationModel> integrations)
        {
            var integrationTable = CreateTable(StringConstants.Integrations,
                StringConstants.UpdateUrl, 0,
                isEditable);

            // A null list becomes empty so the converter's Select does not throw. The table is
            // then still added, with no rows.
            integrations = integrations ?? new List<TemplateIntegrationModel>();
            integrationTable.DataList = ConvertTemplateIntegrationToDictionaryData(integrations);

            // The header is shown, the refresh button is off, the layout is mobile responsive, and
            // the minimum width is 500. Pagination controls are hidden while ClientPagination is
            // set.
            integrationTable.ClientPagination = true;
            integrationTable.ShowRefresh = false;
            integrationTable.ShowHeader = true;
            integrationTable.MobileResponsive = true;
            integrationTable.MinWidth = 500;
            integrationTable.ShowPagination = false;
            
            integrationTable.ClickToSelect = true;
            // UniqueId names the Id field, so rows are identified by the value the converter
            // writes under StringConstants.Id. ClickToSelect lets a click on a row select it.
            integrationTable.UniqueId = StringConstants.Id;

            Properties.Add(integrationTable);
        }

        /// <summary>
        /// Starts with the state column and the two visible, sortable text columns, then seven
        /// hidden fields. Each hidden Field matches a key written by
        /// ConvertTemplateIntegrationToDictionaryData.
        /// </summary>
        protected override List<ColumnModel> GetTableColumns()
        {
            var columns = new List<ColumnModel>();

            columns.Add(CreateStateColumn());
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Name,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Name
            });
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Description,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Description
            });
            columns.Add(CreateHiddenColumnModel(StringConstants.ContainerId));
            columns.Add(CreateHiddenColumnModel(StringConstants.Id));
            
            columns.Add(CreateHiddenColumnModel(StringConstants.Parameters));
            columns.Add(CreateHiddenColumnModel(StringConstants.ExecuteInTransaction));
            columns.Add(CreateHiddenColumnModel(StringConstants.ProductionOperationName));
            columns.Add(CreateHiddenColumnModel(StringConstants.OperationVersions));
            columns.Add(CreateHiddenColumnModel(StringConstants.HasProductionVersion));

            return columns;
        }

        /// <summary>
        /// Maps each integration to nine entries, one for each column field. Every property value
        /// is stored unchanged, and the input order is kept.
        /// </summary>
        private List<Dictionary<string, object>> ConvertTemplateIntegrationToDictionaryData(List<TemplateIntegrationModel> integrations)
        {
            return integrations.Select(integration => new Dictionary<string, object>
            {
                {StringConstants.ContainerId, integration.ContainerId},
                {StringConstants.Id, integration.Id},
                {StringConstants.Name, integration.Name},
                {StringConstants.Description, integration.Description},
                {StringConstants.Parameters, integration.Parameters},
                {StringConstants.ExecuteInTransaction, integration.ExecuteInTransaction},
                {StringConstants.ProductionOperationName, integration.ProductionOperationName},
                {StringConstants.OperationVersions, integration.OperationVersions},
                {StringConstants.HasProductionVersion, integration.HasProductionVersion},
            }).ToList();
        }
    }
}
