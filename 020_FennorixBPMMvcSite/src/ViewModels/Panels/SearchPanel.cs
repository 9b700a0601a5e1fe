/*
 * Builds the modal search panel: a search text box with a button, hidden opType and uuid fields,
 * an advanced-search checkbox, a look-in combo, a row of filter buttons and a results table. The
 * filter buttons each stand for one kind of item to search. On cloud installations, two of them
 * are removed before the button property is created. The results table is paged and single-select,
 * and a double-click on a row raises "openDetailsSummary" as its default action. Private helpers
 * supply the table's columns and row actions.
 */
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.Extensions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SearchPanel : BPMPanel
    {
        public SearchPanel()
        {
            ModuleName = "SearchPanel";
            PanelType = PanelType.Modal;
            ShowHeader = false;
            // The search box takes slot 0 without incrementing, so opType also gets 0; after that
            // uuid is 1, advancedSearch 2, select_LookIn 3, the filter buttons 4 and the results
            // table 5.
            int tabOrder = 0;

            AddGeneralGroupName(string.Empty, true);
            var propSearch = PropertiesHelper.CreateTextBoxButtonProperty("text", string.Empty, ResourceName.Query, "search", tabOrder, ItemScope.AvoResource, string.Empty, string.Empty, string.Empty, string.Empty, false);
            // Shows the localized search word inside the empty text box.
            propSearch.HtmlAttributes.Add("placeholder", Resources.Search);
            Properties.Add(propSearch);
            Properties.Add(PropertiesHelper.CreateHiddenProperty("opType", ResourceName.OpType, tabOrder++, string.Empty, string.Empty));
            Properties.Add(PropertiesHelper.CreateHiddenProperty("uuid", ResourceName.Uuid, tabOrder++, string.Empty, string.Empty));
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty("advancedSearch", Resources.AdvancedSearch, ResourceName.AdvancedSearch, tabOrder++, ItemScope.AvoResource));
            // Each filter button has an Id, which the cloud filter below matches on, an icon
            // class, empty text and a localized title.
            List<CommandButtonItem> commandButtonsItem = new List<CommandButtonItem>();
            commandButtonsItem.Add(new CommandButtonItem() { Id = "packages", Class = "fa fa-cubes", Text = string.Empty, Title = Resources.Package });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "steps", Class = "fa fa-list", Text = string.Empty, Title = Resources.Step });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "appdata", Class = "fa fa-key", Text = string.Empty, Title = Resources.AppData });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "templateroles", Class = "fa-users fas", Text = string.Empty, Title = Resources.TemplateRoles });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "domains", Class = "fa-server fas", Text = string.Empty, Title = Resources.Domains });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "parameterDefinitions", Class = "fa-keyboard", Text = string.Empty, Title = Resources.CustomForms});
            commandButtonsItem.Add(new CommandButtonItem() { Id = "customIntegration", Class = "fa fa-puzzle-piece", Text = string.Empty, Title = Resources.Integrations });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "eventHandlers", Class = "fa fa-bolt", Text = string.Empty, Title = Resources.EventHandlers });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "workletDefinitions", Class = "fa fa-retweet", Text = string.Empty, Title = Resources.Worklets });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "processValidationDefinitions", Class = "fas fa-exclamation-triangle", Text = string.Empty, Title = Resources.Validations });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "BotDefinitions", Class = "fa fa-android", Text = string.Empty, Title = Resources.Bots });
            commandButtonsItem.Add(new CommandButtonItem() { Id = "applicationParameters", Class = "fas fa-code", Text = string.Empty, Title = Resources.ApplicationParameters });

            // RemoveAll matches by Id, so the custom forms and worklets filters are dropped on
            // cloud installations. This must run before the list is passed to the button property.
            if (InstallationManager.Instance.IsCloudInstallation())
                commandButtonsItem.RemoveAll(e => e.Id == "parameterDefinitions" || e.Id == "workletDefinitions");
            
            // The look-in combo starts with no options; none are added in this panel.
            Properties.Add(PropertiesHelper.CreateComboBoxProperty("select_LookIn", Resources.LookIn + ':', ResourceName.SelectLookIn, new List<SelectListItem>(), tabOrder++, ItemScope.AvoResource, false));
            // Filter buttons stay active until the user clicks outside them.
            Properties.Add(PropertiesHelper.CreateButtonProperty("open_filter_checkbox", Resources.Filters + ':', "open-filter-list", commandButtonsItem, tabOrder++, ItemScope.AvoResource, "check", "Search", KeepActiveButtons.UntilClickedOutside));

            // Single select and the double-click default action work together: a double-click on
            // one row raises "openDetailsSummary" for that row.
            var tableProperty = BPMPropertiesHelper.CreateTableProperty("searchResults", "Search Results", ResourceName.SearchResults, tabOrder++, ItemScope.AvoResource);
            tableProperty.CustomActions = CreateCustomActionsForTable();
            tableProperty.Columns = CreateColumnsForTable();
            tableProperty.ShowPagination = true;
            tableProperty.EnableDoubleClickForDefaultAction = true;
            tableProperty.SingleSelect = true;
            tableProperty.EventForCallingDefaultAction = "openDetailsSummary";
            tableProperty.ShowHeader = false;
            Properties.Add(tableProperty);
        }

        /// <summary>
        /// Columns: a hidden uuid column, then type, name and location, each drawn by its own named
        /// formatter, and a trailing state column. Only name and location can be searched and
        /// sorted.
        /// </summary>
        private List<ColumnModel> CreateColumnsForTable()
        {
            return new List<ColumnModel>
            {
                TablePropertyModel.CreateHiddenColumnModel(ResourceName.Uuid),
                new ColumnModel
                {
                    Field = "type",
                    Formatter = "formatSearchResultType",
                    Visible = true,
                    Title = Resources.Type
                },
                new ColumnModel
                {
                    Field = "name",
                    Formatter = "formatSearchResultName",
                    Searchable = true,
                    Sortable = true,
                    Title = Qframework.Web.Mvc.Properties.Resources.Name
                },
                new ColumnModel
                {
                    Field = ResourceName.Location,
                    Formatter = "formatSearchResultLocation",
                    Searchable = true,
                    Sortable = true,
                    Title = Resources.Location
                },
                TablePropertyModel.CreateStateColumn("[[state]]")
            };
        }

        /// <summary>
        /// Builds two action groups, each holding one single-row action: "goToItem" under
        /// "customAction" at position 1, and "viewInTree" under its own key at position 2.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateCustomActionsForTable()
        {
            var dict = new Dictionary<string, Dictionary<string, ItemActionModel>>();
            var goToItemModel = new ItemActionModel()
            {
                AppliesToOnlyOne = true,
                Description = Resources.GoToItem,
                IconClass = "fa-external-link-alt fas",
                KeepAlways = false,
                type = ItemActionType.Child,
                Position = 1
            };

            var viewInTreeModel = new ItemActionModel()
            {
                AppliesToOnlyOne = true,
                Description = Resources.ViewInTree,
                IconClass = "fa-chart-area",
                KeepAlways = false,
                type = ItemActionType.Child,
                Position = 2
            };

            dict.Add("customAction", new Dictionary<string, ItemActionModel>{
                {"goToItem", goToItemModel}
            });
            dict.Add("viewInTree", new Dictionary<string, ItemActionModel> { { "viewInTree", viewInTreeModel } });

            return dict;
        }
    }
}
