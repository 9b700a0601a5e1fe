using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Forms;
using Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared;
using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BusinessLayer.Messages.DataSource;
using Qframework.Common;

namespace Fennorix.BackEnd.BusinessActions.DataSource
{
    /// <summary>
    /// The items of a data domain's data source, as the forms show them. The items of list sources
    /// stand in the domain's configuration; the other sources' runners are not in the build.
    /// </summary>
    public class DataSourceAction : BaseActionWithSession
    {
        public DataSourceAction(Guid actionId)
            : base(actionId)
        {
        }

        public DataSet GetDataSourceData(DataSourceRequest req)
        {
            return ToDataSet(this.GetItems(req.DomainId));
        }

        public DataSourceResponse GetDomainDataSourceData(DomainDataSourceRequest req)
        {
            IEnumerable<DomainItemsDto> items = this.GetItems(req.DomainId);
            if (!string.IsNullOrEmpty(req.FilterIdString))
                items = items.Where(i => i.Key == req.FilterIdString);
            if (!string.IsNullOrEmpty(req.FiterDescriptionString))
                items = items.Where(i => (i.Value ?? string.Empty).IndexOf(req.FiterDescriptionString, StringComparison.CurrentCultureIgnoreCase) >= 0);
            return new DataSourceResponse { Data = ToDataSet(items) };
        }

        /// <summary>
        /// The text of the item whose key is the value; the value itself when the source has no such item.
        /// </summary>
        public string GetDataSourceItemDescription(DataSourceItemDescriptionRequest req)
        {
            var item = this.GetItems(req.DomainId).FirstOrDefault(i => i.Key == req.Value);
            return item == null ? req.Value : item.Value;
        }

        private List<DomainItemsDto> GetItems(Guid domainId)
        {
            var domain = new DataDomain(domainId);
            DataAdapterFactory.Instance.GetDataDomainDataAdapter(TenantId).Fill(domain);
            if (domain.DataSourceType != DataSourceType.List.ToString() && domain.DataSourceType != DataSourceType.DomainList.ToString())
                throw new NotSupportedException("Data sources of type " + domain.DataSourceType + " are not run here.");
            return ListDataSourceXmlHandler.ParseListDataSourceConfig(domain.DataSourceConfigurationXml);
        }

        private static DataSet ToDataSet(IEnumerable<DomainItemsDto> items)
        {
            var table = new DataTable("Items");
            table.Columns.Add("Key");
            table.Columns.Add("Value");
            foreach (var item in items)
                table.Rows.Add(item.Key, item.Value);
            var data = new DataSet();
            data.Tables.Add(table);
            return data;
        }
    }
}
