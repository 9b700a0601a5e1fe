/*
 * Builds a panel with one read-only table listing services and their status. The constructor
 * passes the service list to setListTableProperty, which combines three pieces into one table
 * property in the basic group: a column layout, a toolbar with a single reload action, and one row
 * per service. Each row is a dictionary keyed by the same column names the layout declares, so
 * values line up with columns by name. Rows start in a Processing state with empty response and
 * action cells, and the table is sorted ascending by service name.
 */
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class ServiceStatusListPanel : SAMCenterPanel
    {
        /// <summary>
        /// The table is the only property on the panel, and it takes tab order 1.
        /// </summary>
        public ServiceStatusListPanel(List<ServiceInfoModel> serviceList) : base(Resources.ServicesStatus)
        {
            int i = 1;

            this.setListTableProperty(serviceList, i);
        }

        public override string ModuleName
        {
            // The looked-up string also serves as a prefix for most column ids built in
            // getTableServicesStatusColumns.
            get { return StringResources.LookupString(1561932862); }
        }

        /// <summary>
        /// Columns, actions and rows are built separately and then joined into one table property
        /// with Read scope in the basic group.
        /// </summary>
        private void setListTableProperty(List<ServiceInfoModel> serviceList, int tabOrder)
        {
            List<ColumnModel> columns = this.getTableServicesStatusColumns();
            Dictionary<string, Dictionary<string, ItemActionModel>> itemsToolbar = this.getTableServicesStatusActions();
            List<Dictionary<string, object>> rows = this.getTableServicesStatusRows(serviceList);

            TablePropertyModel property = SAMPropertiesHelper.CreateTableProperty(
                SAMPropertiesHelper.TableServicesStatus,
                string.Empty,
                SAMPropertiesHelper.GroupBasic,
                tabOrder,
                ItemScope.Read,
                itemsToolbar,
                columns,
                rows);

            // The initial sort uses the service column, which is also the only column given an
            // explicit Sorter.
            property.SortName = ColumnModel.ServiceColumnName;

            property.SortOrder = SAMPropertiesHelper.SortOrderAsc;

            this.AddProperty(property);
        }

        /// <summary>
        /// The state column comes first, then five visible columns and six columns built by
        /// CreateHiddenColumnModel. Every visible column except the service column has an id
        /// prefixed with ModuleName. Location, response and actions cannot be sorted, while state
        /// is sortable and centred.
        /// </summary>
        private List<ColumnModel> getTableServicesStatusColumns()
        {
            List<ColumnModel> columns = new List<ColumnModel>()
            {
                TablePropertyModel.CreateStateColumn(SAMPropertiesHelper.ActionStatus),
                new ColumnModel(
                    ColumnModel.ServiceColumnName,
                    Resources.ServiceName, 
                    SAMPropertiesHelper.ColumnService)
                {
                    Sorter = SAMPropertiesHelper.SortFilter
                },                
                new ColumnModel(
                    ColumnModel.LocationColumnName,
                    Qframework.Web.Mvc.Properties.Resources.Location,
                    this.ModuleName + SAMPropertiesHelper.ColumnLocation)
                {
                    Sortable = false
                },
                new ColumnModel(
                    ColumnModel.StatusColumnName,
                    Qframework.Web.Mvc.Properties.Resources.State, 
                    this.ModuleName + SAMPropertiesHelper.ColumnState)
                {
                    Align = SAMPropertiesHelper.CellAlignCenter,
                    Sortable = true,
                    Width = SAMPropertiesHelper.WidthState
                },
                new ColumnModel(
                    ColumnModel.ResponseColumnName, 
                    Resources.Response, 
                    this.ModuleName + SAMPropertiesHelper.ColumnResponse)
                {
                    Sortable = false
                },
                new ColumnModel(
                    ColumnModel.ActionsColumnName,
                    string.Empty, 
                    this.ModuleName + SAMPropertiesHelper.ColumnAction)
                {
                    Align = SAMPropertiesHelper.CellAlignCenter,
                    Sortable = false,
                    Width = SAMPropertiesHelper.WidthState
                },
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.ServiceIdHiddenColumnName),
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.ConnectionPortHiddenColumnName),
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.IdColumnName),
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.ServicePathHiddenColumnName),
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.ConnectionProtocolHiddenColumnName),
                TablePropertyModel.CreateHiddenColumnModel(ColumnModel.ServiceNamespaceHiddenColumnName)
            };

            return columns;
        }

        /// <summary>
        /// The toolbar holds one More entry containing a single Reload item, which is issued as an
        /// HTTP GET and has AppliesToOnlyOne set to false.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> getTableServicesStatusActions()
        {
            Dictionary<string, Dictionary<string, ItemActionModel>> actions = 
                new Dictionary<string, Dictionary<string, ItemActionModel>>(){
                    {
                    SAMPropertiesHelper.ActionMore,
                    new Dictionary<string, ItemActionModel>()
                    {
                        {
                        SAMPropertiesHelper.ActionReload,
                        new ItemActionModel()
                            {
                                AppliesToOnlyOne = false,
                                Description = Qframework.Web.Mvc.Properties.Resources.Refresh,
                                IconClass = SAMPropertiesHelper.ClassActionReload,
                                KeepAlways = true,
                                type = ItemActionType.HttpGet
                            }       
                        }                        
                    }}
                };

            return actions;
        }

        /// <summary>
        /// Each service becomes one dictionary whose keys match the column names above; protocol is
        /// stored as its string name and the service id cell is null. An empty list yields no rows,
        /// and a null list makes Select throw ArgumentNullException. For example, two services
        /// produce two rows, both showing Processing until their status is replaced.
        /// </summary>
        private List<Dictionary<string, object>> getTableServicesStatusRows(List<ServiceInfoModel> servicesInfoList)
        {                        
            return servicesInfoList.Select(service =>   new Dictionary<string, object>(){
                    { ColumnModel.ConnectionPortHiddenColumnName, service.ConnectionPort },
                    { ColumnModel.IdColumnName, service.Id },
                    { ColumnModel.ServiceNamespaceHiddenColumnName, service.Namespace },                    
                    { ColumnModel.ServicePathHiddenColumnName, service.Path },
                    { ColumnModel.ConnectionProtocolHiddenColumnName, service.Protocol.ToString() },
                    { ColumnModel.ResponseColumnName, string.Empty },
                    { ColumnModel.ActionsColumnName, string.Empty },
                    { ColumnModel.ServiceIdHiddenColumnName, null },
                    { ColumnModel.LocationColumnName, service.ServerLocation },
                    { ColumnModel.ServiceColumnName, service.Service },
                    { ColumnModel.StatusColumnName, ServiceStatus.Processing.ToString() }                    
                }).ToList();
        }                
    }
}
