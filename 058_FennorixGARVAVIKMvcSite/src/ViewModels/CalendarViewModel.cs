/*
 * Builds the create/edit form for one calendar from a CalendarModel. The form has a name header,
 * description and time-zone fields, a paged holidays table, a tree of labor days with their shift
 * hours, a labor-day checkbox that wraps four time pickers, and a notification time picker. Groups
 * go into the base form's Groups and properties into Properties, each tied to a group by the same
 * key expression. A single counter, i, gives each property and the pickers' group a rising
 * position. Holiday rows carry a 1-based row number and an invariant-culture date string, and the
 * source model stays on Calendar.
 */
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.Mvc.Configuration;
using System;
using System.Collections.Generic;
using System.Globalization;
using GARVAVIKResources = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// Form model for one calendar; the constructor sets all of the form's groups and properties,
    /// so its content is fixed once it is built.
    /// </summary>
    public class CalendarViewModel : SimpleFormModel
    {
        #region Constructor

        /// <summary>
        /// model, model.Holidays and model.LaborDays must be non-null, because they are
        /// dereferenced or enumerated here.
        /// </summary>
        public CalendarViewModel(CalendarModel model)
        {
            this.Calendar = model;
            this.AllowCollapse = true;
            // Unlike the calendar list form, this form turns saving on.
            this.AllowSave = true;

            this.HeaderIconClass = g.fi(-849160382);
            // Same key expression as the name property created below.
            this.HeaderPropertyName = g.fi(-849160104);

            this.ModuleName = g.fi(-849160229);

            // Shared position counter. Each i++ hands out the next value: 0 id, 1 name, 2
            // description, 3 time zone, 4 holidays table, 5–8 the four shift pickers, 9 their
            // group, 10 the container, 11 the checkbox and 12 the notification time.
            int i = 0;
            // An empty Guid marks a calendar that has not been saved yet; this chooses how the
            // name is filled below.
            bool isNew = model.CalendarId == Guid.Empty;

            //Groups
            this.Groups.Add(g.fi(-849158883), new FormGroupModel(-1, g.fi(-849158883), string.Empty));
            this.Groups.Add(g.fi(-849158930), new FormGroupModel(0, g.fi(-849158930), string.Empty, true, true, true, true));
            // Same key as the holidays table property's name and group, which ties the table to
            // this group.
            this.Groups.Add(g.fi(-849160267), new FormGroupModel(1, g.fi(-849160267), GARVAVIKResources.Holidays, true, true, true, true));

            //Properties
            this.Properties.Add(PropertiesHelper.CreateProperty(g.fi(-849160365), string.Empty, g.fi(-849158930), i++, ItemScope.Create, model.CalendarId.ToString()));
            PropertyModel nameProperty = PropertiesHelper.CreateProperty(g.fi(-849160104), string.Empty, g.fi(-849158883), i++, ItemScope.Default);
            // A new calendar shows the NewCalendar text. An existing one must be a
            // SimpleCalendarModel at runtime, or the cast throws InvalidCastException.
            nameProperty.Value = isNew ? GARVAVIKResources.NewCalendar : ((SimpleCalendarModel)model).Name;
            // DefaultValue holds that text for new and existing calendars alike.
            nameProperty.DefaultValue = GARVAVIKResources.NewCalendar;
            // Same attribute pair as the header property of the calendar list form.
            nameProperty.HtmlAttributes = new Dictionary<string, object>()
                    {
                        { g.fi(-849158675), g.fi(-849158695) }
                    };
            this.Properties.Add(nameProperty);
            // This label suffix is the same one appended to the time-zone and notification-time
            // labels.
            PropertyModel descriptionProperty = PropertiesHelper.CreateProperty(g.fi(-849160167), Qframework.Web.Mvc.Properties.Resources.Description + g.fi(-849158996), g.fi(-849158930), i++, ItemScope.Create | ItemScope.Edit);
            descriptionProperty.Value = model.Description;
            this.Properties.Add(descriptionProperty);
            // A null or empty stored zone falls back to UserTimeZoneInfo.GetTimeZonePreference(),
            // so a new calendar starts with that value.
            this.Properties.Add(PropertiesHelper.CreateTimeZoneCombobox(g.fi(-849160282), Qframework.Web.Shared.Resources.Properties.Resources.TimeZone + g.fi(-849158996), g.fi(-849158930), i++, ItemScope.Create | ItemScope.Edit,
                string.IsNullOrEmpty(model.TimeZone) ? UserTimeZoneInfo.GetTimeZonePreference() : model.TimeZone));

            //Holidays table
            TablePropertyModel holidaysTable = PropertiesHelper.CreateTableProperty(g.fi(-849160267), string.Empty, g.fi(-849160267), i++, ItemScope.Create | ItemScope.Edit);
            holidaysTable.EnableDoubleClickForDefaultAction = false;
            holidaysTable.ShowSearch = false;
            holidaysTable.ShowPagination = true;
            // UniqueId, the hidden column's Field and each row's number key use the same
            // expression, so rows are identified by the 1-based number from the loop below.
            holidaysTable.UniqueId = g.fi(-849160297);
            // The sort key uses the same expression as the date column's Field and each row's date
            // key.
            holidaysTable.SortName = g.fi(-849160318);
            holidaysTable.SortOrder = g.fi(-849159073);

            //ACTIONS
            holidaysTable.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>()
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
                                Url = g.fi(-849160305),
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
                            g.fi(-849160792),
                            new ItemActionModel()
                            {
                                IconClass = g.fi(-849160805),
                                Type = ItemActionType.AjaxPost,
                                Url = g.fi(-849160615),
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
            holidaysTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849161010),
                    Title = string.Empty,
                    Checkbox = true,
                    Sortable = false
                }
            );
            // Hidden column holding the row number assigned in the holidays loop.
            holidaysTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849160297),
                    Title = string.Empty,
                    Visible = false
                }
            );
            // Used only as the date column's Editable options.
            EditableColumnModelExtension dateEditableOptions = new EditableColumnModelExtension() { Display = g.fi(-849160656), Clear = false };
            // Cells hold the invariant-format date strings built below; the column sorts through
            // the named Sorter, and Formatter is left null.
            holidaysTable.Columns.Add(
                new ColumnModel()
                {
                    Field = g.fi(-849160318),
                    Title = Qframework.Web.Mvc.Properties.Resources.Date,
                    Formatter = null,
                    Editable = dateEditableOptions,
                    Sortable = true,
                    Sorter = g.fi(-849160682)
                }
            );

            // One dictionary per holiday, keyed like the columns: the hidden row number and the
            // date text.
            List<Dictionary<string, object>> dataList = new List<Dictionary<string, object>>();
            // Numbering starts at 1, so two holidays get rows 1 and 2 in the order model.Holidays
            // yields them; an empty collection leaves DataList empty.
            int i2 = 1;
            foreach (DateTime holiday in model.Holidays)
            {
                // Uses the invariant short date pattern (month/day/four-digit year), so the text
                // does not depend on the server culture. Only the date part is written.
                dataList.Add(new Dictionary<string, object>()
                {
                    { g.fi(-849160297), i2 },
                    { g.fi(-849160318), holiday.ToString(DateTimeFormatInfo.InvariantInfo.ShortDatePattern, DateTimeFormatInfo.InvariantInfo) }
                });

                i2++;
            }
            holidaysTable.DataList = dataList;

            //DAYS
            string timePickerGroupName = g.fi(-849160699);
            string clearDatesGroupName = g.fi(-849160451);
            string notificationBoxGroupName = g.fi(-849160491);

            // Holds three non-collapsible subgroups. The tree goes in the first, the labor-day
            // checkbox in the second and the notification picker in the third, matching the
            // GroupName each one gets below.
            this.Groups.Add(g.fi(-849160515), new FormGroupModel(1, g.fi(-849160515), GARVAVIKResources.LaborDays)
            {
                SubGroups = new Dictionary<string, FormGroupModel>()
                    {
                        {
                            timePickerGroupName,
                            new FormGroupModel(0, timePickerGroupName, string.Empty, g.fi(-849160530))
                            {
                                IsCollapsible = false
                            }
                        },
                        {
                            clearDatesGroupName,
                            new FormGroupModel(1, clearDatesGroupName, string.Empty, g.fi(-849160571))
                            {
                                IsCollapsible = false
                            }
                        },
                        {
                            notificationBoxGroupName,
                            new FormGroupModel(2, notificationBoxGroupName, string.Empty)
                            {
                                IsCollapsible = false
                            }
                        }
                    }
            }
            );

            //LABORDAYS Tree
            Dictionary<string, Dictionary<string, object>> types = new Dictionary<string, Dictionary<string, object>>()
                    {
                        {
                            g.fi(-849161887), new Dictionary<string, object>()
                            {
                                { g.fi(-849161901), g.fi(-849161896) },
                                { g.fi(-849161933), null }
                            }
                        },
                        {
                            g.fi(-849161923), new Dictionary<string, object>()
                                {
                                    { g.fi(-849161901), g.fi(-849161896) },
                                    { g.fi(-849161933), null }
                                }
                        },
                        {
                            g.fi(-849161938), new Dictionary<string, object>()
                                {
                                    { g.fi(-849161901), g.fi(-849161896) },
                                    { g.fi(-849161933), null }
                                }
                        }
                    };
            // The type map above gives its three keys identical settings. Each day node takes the
            // first key when the day is enabled and the second when it is not. The tree goes in
            // the time-picker subgroup and renders no label.
            TreeModel labordays = new TreeModel()
            {
                Scope = ItemScope.Create | ItemScope.Edit,
                RenderLabel = false,
                Name = g.fi(-849161960),
                GroupName = timePickerGroupName,
                Options = new TreeModelOptions()
                {
                    Types = types
                }
            };

            // Holds Sunday's node so it can be appended after the others, which puts Sunday last
            // whatever its position in model.LaborDays.
            TreeDataModel sundayData = null;

            // One node per LaborDayModel: its Id is the DayOfWeek name, and Data carries the model
            // itself.
            foreach (LaborDayModel day in model.LaborDays)
            {
                string dayName = string.Empty;

                // All seven DayOfWeek values are covered; a value outside the enum leaves dayName
                // empty.
                switch (day.DayId)
                {
                    case DayOfWeek.Sunday:
                        dayName = GARVAVIKResources.Sunday;
                        break;
                    case DayOfWeek.Monday:
                        dayName = GARVAVIKResources.Monday;
                        break;
                    case DayOfWeek.Tuesday:
                        dayName = GARVAVIKResources.Tuesday;
                        break;
                    case DayOfWeek.Wednesday:
                        dayName = GARVAVIKResources.Wednesday;
                        break;
                    case DayOfWeek.Thursday:
                        dayName = GARVAVIKResources.Thursday;
                        break;
                    case DayOfWeek.Friday:
                        dayName = GARVAVIKResources.Friday;
                        break;
                    case DayOfWeek.Saturday:
                        dayName = GARVAVIKResources.Saturday;
                        break;
                }

                // Node text is the localized day name, then first shift start and end, then second
                // shift start and end, joined by fixed separators. ToShortTimeString makes the
                // times follow the current culture's short time pattern.
                string hourRange = dayName + g.fi(-849161972) + day.FirstShiftStart.ToShortTimeString() + g.fi(-849161733)
                    + day.FirstShiftEnd.ToShortTimeString() + g.fi(-849161757) + day.SecondShiftStart.ToShortTimeString()
                    + g.fi(-849161733) + day.SecondShiftEnd.ToShortTimeString() + g.fi(-849161750);

                TreeDataModel td = new TreeDataModel()
                {
                    Id = day.DayId.ToString(),
                    Text = hourRange,
                    Type = day.Enable ? g.fi(-849161887) : g.fi(-849161923),
                    Data = day
                };

                // For LaborDays listed Sunday, Monday…Saturday, the tree ends up Monday…Saturday,
                // Sunday.
                if (day.DayId == DayOfWeek.Sunday)
                    sundayData = td;
                else
                    labordays.Options.TreeData.Add(td);
            }

            labordays.Options.TreeData.Add(sundayData);

            //HOUR RANGES
            List<PropertyModel> innerProperties = new List<PropertyModel>();
            // Group key shared by the four time pickers and by the groups dictionary passed to the
            // container.
            string hourRangesGroupName = g.fi(-849161774);

            // The four shift pickers start with no value and are not added to Properties; they
            // exist only inside the container that the checkbox wraps.
            PropertyModel firstInProperty = PropertiesHelper.CreateTimePickerProperty(g.fi(-849161808),
                GARVAVIKResources.FirstIn, hourRangesGroupName, i++, ItemScope.Create | ItemScope.Edit, null);
            innerProperties.Add(firstInProperty);

            PropertyModel firstOutProperty = PropertiesHelper.CreateTimePickerProperty(g.fi(-849161822),
                GARVAVIKResources.FirstOut, hourRangesGroupName, i++, ItemScope.Create | ItemScope.Edit, null);
            innerProperties.Add(firstOutProperty);

            PropertyModel switchBreakProperty = PropertiesHelper.CreateTimePickerProperty(g.fi(-849161837),
                GARVAVIKResources.SecondIn, hourRangesGroupName, i++, ItemScope.Create | ItemScope.Edit, null);
            innerProperties.Add(switchBreakProperty);

            PropertyModel secondOutProperty = PropertiesHelper.CreateTimePickerProperty(g.fi(-849161828),
                GARVAVIKResources.SecondOut, hourRangesGroupName, i++, ItemScope.Create | ItemScope.Edit, null);
            innerProperties.Add(secondOutProperty);

            // Gives the container its own group definition for the pickers, with the next counter
            // value (9) as the first argument.
            Dictionary<string, FormGroupModel> groups = new Dictionary<string, FormGroupModel>()
                    {
                        {
                            hourRangesGroupName, new FormGroupModel(i++, hourRangesGroupName, string.Empty)
                        }
                    };

            // Bundles the four pickers and their group into one property, which the checkbox below
            // receives.
            PropertiesContainerModel container = PropertiesHelper.CreatePropertiesContainerProperty(g.fi(-849161844),
                string.Empty, g.fi(-849162133), i++, ItemScope.Create | ItemScope.Edit, innerProperties, groups);

            //HOUR range checkbox
            ComplexCheckboxModel timerange = PropertiesHelper.CreateComplexCheckBoxProperty(g.fi(-849162149),
                GARVAVIKResources.IsLaborDay, clearDatesGroupName, i++, ItemScope.Create | ItemScope.Edit, false,
                false, container, false, true);

            //FIXED DATE TIME
            PropertyModel fixedDatePropertyModel = PropertiesHelper.CreateTimePickerProperty(g.fi(-849162168),
                GARVAVIKResources.FixedDateNotificationTime + g.fi(-849158996), notificationBoxGroupName, i++, ItemScope.Create | ItemScope.Edit,
                null);
            // Unlike the shift pickers, this one is prefilled from FixedDateNotificationTime in
            // the current culture's short time format. It, the table, the tree and the checkbox
            // are added to Properties last, after the four header fields.
            fixedDatePropertyModel.Value = model.FixedDateNotificationTime.ToShortTimeString();

            //HOLIDAYS
            this.Properties.Add(holidaysTable);

            //LABORDAYS
            this.Properties.Add(labordays);

            //LABORDAYS RANGE
            this.Properties.Add(timerange);

            //NOTIFICATION TIME
            this.Properties.Add(fixedDatePropertyModel);
        }

        #endregion

        /// <summary>
        /// The calendar the form shows, whose fields the page posts by their names.
        /// </summary>
        public CalendarModel Calendar { get; }

    }
}
