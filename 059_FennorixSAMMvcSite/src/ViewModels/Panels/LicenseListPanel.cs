/*
 * Builds a center panel that shows the product and organization names as read-only labels,
 * followed by a paginated license table sorted by due date. The constructor adds the two labels
 * and then the table, with a running index giving each its position. The table is built from three
 * parts: an "Add" top-panel action, a column set that differs between cloud and non-cloud
 * installations, and one dictionary row per license whose keys match the column fields.
 * SetReadOnlyMode can later lower every property's scope and strip the table's actions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Mvc;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Common;
using Fennorix.Mvc.Helpers;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Fennorix.SAM.Mvc.Site.ViewModels.CustomProperties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using BaseColumnModel = Qframework.Web.Mvc.Models.CustomProperties.ColumnModel;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class LicenseListPanel : SAMCenterPanel
    {
        /// <summary>
        /// Besides naming the module, this value prefixes client-side formatter names below, giving
        /// "licensesFormatter", "licensesDateFormatter" and "licensesStateFormatter".
        /// </summary>
        public override string ModuleName => "licenses";

        public LicenseListPanel(LicenseListModel licenseListModel)
            : base(Resources.Licenses)
        {
            // The index starts at 1 and is post-incremented, so productName gets 1,
            // organizationName gets 2 and the license table gets 3.
            int index = 1;
            this.AddProperty(SAMPropertiesHelper.CreateLabelProperty("productName", $"{Fennorix.Common.Properties.Resources.Product}:", "", index++, ItemScope.ReadOnly, licenseListModel.ProductName));
            this.AddProperty(SAMPropertiesHelper.CreateLabelProperty("organizationName", $"{Fennorix.BusinessLayer.Models.Properties.Resources.OrganizationName}:", "", index++, ItemScope.ReadOnly, licenseListModel.OrganizationName));
            this.AddLicensesList(licenseListModel, index++);
        }

        private void AddLicensesList(LicenseListModel licenseListModel, int index)
        {
            // Actions, rows and columns are built separately and handed together to
            // CreateTableProperty, so each row key must match a column Field for its value to
            // show.
            var customActions = this.GetLicensePanelCustomActions();
            var data = this.GetLicensePanelData(licenseListModel);
            var columns = GetLicensesColumns();
            var licenses = SAMPropertiesHelper.CreateTableProperty(
                "licenses",
                string.Empty,
                "",
                index,
                ItemScope.ReadOnly,
                customActions,
                columns,
                data);
            licenses.ShowPagination = true;
            // The sort name matches both the "DueDate" column Field and the row key, so the table
            // starts with the earliest due date first.
            licenses.SortName = "DueDate";
            licenses.SortOrder = "asc";
            this.AddProperty(licenses);
        }

        private Dictionary<string, Dictionary<string, ItemActionModel>> GetLicensePanelCustomActions()
        {
            // The outer key groups the action under "addLicense", and the inner key and Name both
            // use the localized Add text.
            return new Dictionary<string, Dictionary<string, ItemActionModel>>()
            {
                {
                    "addLicense", new Dictionary<string, ItemActionModel>()
                    {
                        {
                            Qframework.Web.Mvc.Properties.Resources.Add,
                            new ItemActionModel
                            {
                                KeepAlways = true,
                                Name = Qframework.Web.Mvc.Properties.Resources.Add,
                                IconClass = TabPanel.ButtonIconClasses[Fennorix.Common.Properties.Resources.New],
                                type = ItemActionType.TopPanel,
                                Description = Qframework.Web.Mvc.Properties.Resources.Add
                            }
                        }
                    }
                }
            };
        }

        private List<BaseColumnModel> GetLicensesColumns()
        {
            List<BaseColumnModel> columns = new List<BaseColumnModel>()
            {
                new BaseColumnModel()
                {
                    // Rows hold the license type as its enum's integer value, and the client-side
                    // licenseTypeFormatter turns it into display text.
                    Field = "LicenseType",
                    Title = Fennorix.Common.Properties.Resources.Type,
                    Formatter = "licenseTypeFormatter",
                    Sorter = "booleanSorter",
                },
                new BaseColumnModel("organizationName", Fennorix.BusinessLayer.Models.Properties.Resources.OrganizationName, "stringSorter")
            };

            // Every row carries all keys whatever the installation type, so this branch only
            // decides which of them become visible columns: storage and execution points for
            // cloud, server and tenant details for the rest.
            if (InstallationManager.Instance.IsCloudInstallation())
            {
                // The row value is the storage quota ratio times 100, rounded to two places in
                // GetLicensePanelData.
                columns.Add(new BaseColumnModel("storageMaxSize", Resources.MaxAvailableStorage, ModuleName + "Formatter"));
                columns.Add(new BaseColumnModel("executionPointsLimit", Resources.MaxExecutionPoints));
            }
            else
            {
                columns.Add(new BaseColumnModel()
                {
                    Field = "ServerName",
                    Title = Resources.ServerName,
                    Formatter = "tenantServerNameFormatter",
                    Sorter = "serverSorter",
                });

                columns.Add(new BaseColumnModel("tenantName", Resources.TenantName, "stringSorter"));
                columns.Add(new BaseColumnModel("tenantPort", Resources.Port));
                columns.Add(new BaseColumnModel("tenantVirtualDirectory", Resources.VirtualDirectory, "stringSorter"));
                columns.Add(new BaseColumnModel("guestExecutionPointsLimit", Resources.MaxGuestExecutionPoints));
            }
            // The user count column and the columns after it are added in both branches.
            columns.Add(new BaseColumnModel("TenantUsersCount", Resources.UserCount, $"{ModuleName}Formatter"));

            columns.Add(new BaseColumnModel()
            {
                Field = "DueDate",
                Title = Resources.DueDate,
                Formatter = $"{ModuleName}DateFormatter",
                Sorter = "datetimeSorter"
            });

            columns.Add(new BaseColumnModel()
            {
                Align = "center",
                Field = "state",
                Title = Qframework.Web.Mvc.Properties.Resources.State,
                Formatter = $"{ModuleName}StateFormatter",
                Width = "100px",
            });
            // Hidden columns keep URLs and JSON strings in each row for client-side use without
            // showing them.
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("editUrl"));
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("organizationUrl"));
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("detailsUrl"));
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("serverUrl"));
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("ServerTenantNode"));
            columns.Add(TablePropertyModel.CreateHiddenColumnModel("ServerTenantUsageStatistics"));

            return columns;
        }

        private List<Dictionary<string, object>> GetLicensePanelData(LicenseListModel licenseListModel)
        {
            // Each license becomes one row: ExecutionPointsLimit and StorageMaxSizeQuotaRatio are
            // scaled to percentages and rounded to two places (0.25678 gives 25.68), while the
            // guest limit is scaled without rounding (0.5 gives 50). The node and usage statistics
            // objects are stored as JSON strings.
            return licenseListModel.Licenses.Select(c => new Dictionary<string, object>()
            {
                { "LicenseType", (int)c.LicenseType },
                { "organizationName", c.OrganizationName },
                { "executionPointsLimit", Math.Round(c.ExecutionPointsLimit * 100, 2) },
                { "storageMaxSize", Math.Round(c.StorageMaxSizeQuotaRatio * 100, 2)},
                { "state", c.State },
                { "DueDate", c.DueDate },
                { "editUrl", c.EditUrl },
                { "organizationUrl", c.OrganizationUrl },
                { "detailsUrl", c.DetailsUrl },
                { "persistUrl", c.PersistUrl },
                { "serverUrl", c.ServerUrl },
                { "ServerName", c.ServerName },
                { "tenantName", c.TenantName },
                { "tenantPort", c.TenantPort },
                { "tenantVirtualDirectory", c.TenantVirtualDirectory },
                { "guestExecutionPointsLimit", c.GuestExecutionPointsLimit * 100 },
                { "ServerTenantNode", c.ServerTenantNode.SerializeToJson() },
                { "TenantUsersCount", c.TenantUsersCount},
                { "ServerTenantUsageStatistics", c.ServerTenantUsageStatistics.SerializeToJson() }
            }
            ).ToList();
        }

        /// <summary>
        /// Any scope ranked above ReadOnly is lowered to ReadOnly, and the license table's actions
        /// are replaced with an empty dictionary, which removes the Add button.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            foreach (PropertyModel property in this.Properties)
            {
                if (property.Scope > ItemScope.ReadOnly)
                {
                    property.Scope = ItemScope.ReadOnly;
                }

                if (property.Name == "licenses")
                {
                    // The cast relies on "licenses" being the name of the table property added in
                    // AddLicensesList.
                    TablePropertyModel table = (TablePropertyModel)property;
                    table.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
                }
            }
        }
    }
}
