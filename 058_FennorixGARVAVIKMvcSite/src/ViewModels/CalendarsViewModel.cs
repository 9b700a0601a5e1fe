/*
 * Builds the calendar list form from a list of CalendarModel objects: a header line with the
 * CalendarSettings text and one searchable table with a row per calendar. Each row carries the
 * calendar id in a hidden column along with the name and description, and the table's UniqueId
 * points at that id. The action map offers Add, Edit limited to one selected row, and Delete,
 * which uses plain Ajax while the other two use AjaxPost.
 */
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.GARVAVIK.Mvc.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using GARVAVIKResources = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// Form model for the calendar list page; as in the single-calendar form, all content is set up
    /// in the constructor.
    /// </summary>
    public class CalendarsViewModel : SimpleFormModel
    {
        #region Constructor

        /// <summary>
        /// calendarsModel must be non-null, because Select throws ArgumentNullException otherwise;
        /// an empty list gives an empty table.
        /// </summary>
        public CalendarsViewModel(List<CalendarModel> calendarsModel)
        {
            this.AllowCollapse = true;

            this.HeaderIconClass = g.fi(-849160382);
            int i = 0;

            // Same key expression as headerProperty's name below.
            this.HeaderPropertyName = g.fi(-849158862);

            //Groups
            this.Groups.Add(g.fi(-849158883), new FormGroupModel(-1, g.fi(-849158883), string.Empty));

            //Properties
            this.Groups.Add(g.fi(-849160388), new FormGroupModel(0, g.fi(-849160388), string.Empty, true, false, true, true));

            // The header text is the fixed CalendarSettings resource, not a value taken from any
            // calendar.
            PropertyModel headerProperty = PropertiesHelper.CreateProperty(g.fi(-849158862), string.Empty, g.fi(-849158883), i++, ItemScope.Edit, GARVAVIKResources.CalendarSettings);
            headerProperty.HtmlAttributes = new Dictionary<string, object>()
            {
                { g.fi(-849158675), g.fi(-849158695) }
            };
            this.Properties.Add(headerProperty);

            //Calendars table
            TablePropertyModel calendarsTable = GARVAVIKPropertiesHelper.CreateTableProperty(g.fi(-849160404), string.Empty, g.fi(-849160388), i++, ItemScope.Edit);
            calendarsTable.ShowSearch = true;
            calendarsTable.SortName = g.fi(-849160104);
            // Double-click runs the default action through the event named next; the holidays
            // table turns this off.
            calendarsTable.EnableDoubleClickForDefaultAction = true;
            calendarsTable.EventForCallingDefaultAction = g.fi(-849160952);
            // Rows are identified by calendar id. UniqueId, the hidden column's Field and each
            // row's id key use the same expression, which is also the name of the id property in
            // the calendar form.
            calendarsTable.UniqueId = g.fi(-849160365);

            //ACTIONS
            calendarsTable.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>()
            {
                {
                    g.fi(-849160708), new Dictionary<string, ItemActionModel>()
                    {
                        {
                            g.fi(-849160727),
                            new ItemActionModel()
                            {
                                IconClass = g.fi(-849160745),
                                Type = ItemActionType.AjaxPost,
                                Name = g.fi(-849160727),
                                Description = GARVAVIKResources.Add,
                                AppliesToOnlyOne = false,
                                KeepAlways = true
                            }
                        }
                    }
                },
                {
                    g.fi(-849160762), new Dictionary<string, ItemActionModel>()
                    {
                        {
                            g.fi(-849160756),
                            new ItemActionModel()
                            {
                                IconClass = g.fi(-849160775),
                                Type = ItemActionType.AjaxPost,
                                Name = g.fi(-849160756),
                                Description = GARVAVIKResources.Edit,
                                AppliesToOnlyOne = true,
                                KeepAlways = false
                            }
                        },
                        {
                            g.fi(-849160792),
                            new ItemActionModel()
                            {
                                IconClass = g.fi(-849160805),
                                Type = ItemActionType.Ajax,
                                Url = g.fi(-849160441),
                                Name = g.fi(-849160792),
                                Description = GARVAVIKResources.Delete,
                                AppliesToOnlyOne = false,
                                KeepAlways = false
                            }
                        }
                    }
                }
            };

            //COLUMNS
            calendarsTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849161010),
                    Title = string.Empty,
                    Checkbox = true,
                    Sortable = false
                }
            );
            calendarsTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849160365),
                    Title = string.Empty,
                    Visible = false
                }
            );
            // This column's Field is also the table's SortName. The name and description columns
            // share one Formatter.
            calendarsTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849160104),
                    Title = Qframework.Web.Mvc.Properties.Resources.Name,
                    Formatter = g.fi(-849159068),
                    Width = g.fi(-849159139)
                }
            );
            calendarsTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849160167),
                    Title = Qframework.Web.Mvc.Properties.Resources.Description,
                    Align = g.fi(-849158722),
                    Formatter = g.fi(-849159068),
                    Width = g.fi(-849161078)
                }
            );

            // ToList builds every row at once. Each calendar must be a SimpleCalendarModel at
            // runtime for the Name cast, or InvalidCastException is thrown. Row keys match the
            // column Fields for id, name and description.
            calendarsTable.DataList = calendarsModel.Select(calendar =>
            {
                var dictionary = new Dictionary<string, object>();
                dictionary.Add(g.fi(-849160365), calendar.CalendarId);
                dictionary.Add(g.fi(-849160104), ((SimpleCalendarModel)calendar).Name);
                dictionary.Add(g.fi(-849160167), calendar.Description);

                return dictionary;
            }).ToList();

            this.Properties.Add(calendarsTable);

            // Set last, with a different argument from the one the single-calendar form uses.
            this.ModuleName = g.fi(-849160224);
        }

        #endregion
    }
}
