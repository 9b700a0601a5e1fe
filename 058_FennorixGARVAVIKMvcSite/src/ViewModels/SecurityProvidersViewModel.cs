/*
 * Builds a form model that lists security providers in a searchable table below a single Name
 * field. The constructor does all the work. It sets the form layout, adds the Name property to the
 * "Fields" group and a table property to the "SecurityProvidersList" group, then defines the
 * table's action sets, columns and rows. Each row is a dictionary built from a provider model. Its
 * keys are the same strings that the columns, UniqueId, StatusColumn and SortName name, so those
 * strings must stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.GARVAVIK.Mvc.Helpers;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Enums = Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public class SecurityProvidersViewModel : SimpleFormModel
    {
        public SecurityProvidersViewModel(List<SecurityProviderModel> securityProviders)
        {
            DefaultSize = 450;
            AllowCollapse = true;
            HeaderIconClass = "fa-lock";
            HeaderPropertyName = "Name";
            
            // Two groups: "Fields" gets order -1 and the list group gets order 0. The properties
            // below reach their group by passing these exact group names.
            Groups.Add("Fields", new FormGroupModel(-1, "Fields", string.Empty));
            Groups.Add("SecurityProvidersList", new FormGroupModel(0, "SecurityProvidersList", string.Empty, true, false, true, true));

            // The Name property goes into the "Fields" group at index 0 with form scope. Its
            // HtmlAttributes give it a "col-lg-6" CSS class.
            var nameProperty = Qframework.Web.Mvc.PropertiesHelper.CreateProperty("Name", string.Empty, "Fields", 0, Enums.ItemScope.Form, Resources.SecurityProvidersSettings, string.Empty, string.Empty, string.Empty);
            nameProperty.HtmlAttributes = new Dictionary<string, object> { { "class", "col-lg-6" } };
            Properties.Add(nameProperty);

            // The table property's name and its group name are both "SecurityProvidersList", which
            // matches the group added above.
            var table = GARVAVIKPropertiesHelper.CreateTableProperty("SecurityProvidersList", string.Empty, "SecurityProvidersList", 0, Enums.ItemScope.Form);
            
            table.ShowSearch = true;
            table.EnableDoubleClickForDefaultAction = true;
            // Double-clicking a row raises this named event instead of calling one of the
            // Url-based actions.
            table.EventForCallingDefaultAction = "EditSecurityProviderEvent";
            // These three settings refer to row keys by string: "IsEnabled", "SecurityProviderId"
            // and "Name". Each key must exist in every DataList row built below.
            table.StatusColumn = "IsEnabled";
            table.UniqueId = "SecurityProviderId";
            table.SortName = "Name";

            // This single instance is shared by the "SecurityProviderEnabled" and "ToogleDefault"
            // action sets, so editing it changes both. AppliesToOnlyOne is false, so it can act on
            // several selected rows at once.
            var disableAction = new ItemActionModel
            {
                IconClass = "fa-ban",
                type = ItemActionType.Standard,
                Name = "SecurityProviderDisable",
                Description = Resources.Disable,
                AppliesToOnlyOne = false,
                Url = "UpdateStatus/DISABLED"
            };

            // This single instance is shared by the "SecurityProviderDisabled" and
            // "SecurityProviderDefaultDisabled" action sets. Its Url differs from the disable
            // action only in the status suffix.
            var enableAction = new ItemActionModel
            {
                IconClass = "fa-check-square",
                type = ItemActionType.Standard,
                Name = "SecurityProviderEnable",
                Description = Resources.Enable,
                AppliesToOnlyOne = false,
                KeepAlways = false,
                Url = "UpdateStatus/ENABLED"
            };

            // Action sets are keyed by plain strings. The Standard actions carry an
            // "UpdateStatus/..." Url with a status suffix. The Custom actions (AddNew,
            // EditSecurityProvider, SecurityProviderMakeDefault) have no Url. Only AddNew sets
            // KeepAlways to true.
            table.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    "Mass", new Dictionary<string, ItemActionModel>
                    {
                        {
                            "AddNew", new ItemActionModel
                            {
                                IconClass = "fa-plus",
                                type = ItemActionType.Custom,
                                Name = "AddNew",
                                Description = Resources.Add,
                                AppliesToOnlyOne = false,
                                KeepAlways = true
                            }
                        }
                    }
                },
                {
                    "OneElement", new Dictionary<string, ItemActionModel>
                    {
                        {
                            "EditSecurityProvider", new ItemActionModel
                            {
                                IconClass = "fa-pen-square",
                                type = ItemActionType.Custom,
                                Name = "EditSecurityProvider",
                                Description = Resources.Edit,
                                AppliesToOnlyOne = true
                            }
                        },
                        {
                            "DeleteSecurityProvider", new ItemActionModel
                            {
                                IconClass = "fa-trash",
                                type = ItemActionType.Standard,
                                Name = "DeleteSecurityProvider",
                                Description = Resources.Delete,
                                AppliesToOnlyOne = false,
                                Url = "UpdateStatus/DELETED"
                            }
                        }
                    }
                },
                {
                    "SecurityProviderEnabled", new Dictionary<string, ItemActionModel>
                    {                        
                        { "SecurityProviderDisable", disableAction }
                    }
                },
                {
                    "SecurityProviderDisabled", new Dictionary<string, ItemActionModel>
                    {
                        { "SecurityProviderEnable", enableAction }
                    }
                },
                {
                    "SecurityProviderDefaultDisabled", new Dictionary<string, ItemActionModel>
                    {
                        { "SecurityProviderEnable", enableAction }
                    }
                },
                {
                    "ToogleDefault", new Dictionary<string, ItemActionModel>
                    {
                        { "SecurityProviderDisable", disableAction },
                        {
                            "SecurityProviderMakeDefault", new ItemActionModel
                            {
                                IconClass = "fa-arrow-circle-right",
                                type = ItemActionType.Custom,
                                Name = "SecurityProviderMakeDefault",
                                Description = Resources.SetAsDefault,
                                AppliesToOnlyOne = true
                            }
                        }
                    }
                }
            };

            // Columns are added in display order. The checkbox column cannot be sorted.
            // SecurityProviderId and ServiceType are hidden but still declared, so the rows keep
            // those values.
            table.Columns.Add(new ColumnModel { Field = "_Checkbox_", Title = string.Empty, Checkbox = true, Sortable = false });
            table.Columns.Add(new ColumnModel { Field = "SecurityProviderId", Title = string.Empty, Visible = false });
            table.Columns.Add(new ColumnModel { Field = "IsEnabled", Title = Qframework.Web.Mvc.Properties.Resources.State, Formatter = "statusFormatter", Width = "80px" });
            table.Columns.Add(new ColumnModel { Field = "Name", Title = Qframework.Web.Mvc.Properties.Resources.Name, Formatter = "genericFormatter", Width = "100px" });
            table.Columns.Add(new ColumnModel { Field = "Description", Title = Qframework.Web.Mvc.Properties.Resources.Description, Formatter = "genericFormatter", Width = "200px" });
            table.Columns.Add(new ColumnModel { Field = "IsDefault", Title = string.Empty, Formatter = "booleanFormatter", Width = "37px", Sortable = false });
            table.Columns.Add(new ColumnModel { Field = "ServiceType", Title = string.Empty, Visible = false });

            // Rows are sorted by Name with the default string comparer. For example, providers
            // named "Beta" and "Alpha" become the rows "Alpha" then "Beta". An empty list gives an
            // empty DataList, and a null list makes OrderBy throw ArgumentNullException.
            // ServiceType is stored as its ToString() text, while the IsEnabled and IsDefault
            // flags are stored as they are for the status and boolean formatters.
            table.DataList = securityProviders.OrderBy(e => e.Name).Select(e => new Dictionary<string, object>
            {
                {"SecurityProviderId", e.SecurityProviderId },
                {"Name", e.Name},
                {"Description", e.Description},
                {"IsEnabled", e.IsEnabled},
                {"IsDefault", e.IsDefault},
                {"ServiceType", e.ServiceType.ToString()},
            }).ToList();
            
            // The table is added after the Name property, so Properties holds the Name field first
            // and then the table.
            Properties.Add(table);

            ModuleName = "SecurityProvidersModuleTitle";
        }
    }
}
