/*
 * Builds the models that the site's list, chart and flow pages need: filter expression trees,
 * default view and chart layouts, navigation links, step form URLs read from the site
 * configuration, and display text for stored data values. Filter trees come from two sources.
 * LoadExpression walks a JSON rule tree recursively, and CreateExpressionFullText turns one search
 * string into an OR of per-column conditions. GetDefaultViewModel and GetDefaultChartModel each
 * pick a pair of private column and sort builders by type. The step form lookups all read the same
 * configuration section, and value formatting reads the current user's localization from the
 * session manager.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Newtonsoft.Json.Linq;
using Fennorix.Common;
using Fennorix.Mvc.Helpers;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Web.Mvc.Site.Configuration;
using Fennorix.Web.Mvc.Site.Properties;
using Fennorix.Web.Mvc.Site.ViewModels;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.ExpressionTree;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc.Site.Helpers
{
    /// <summary>
    /// Holds no fields or other state. Each method works only from its arguments, the site
    /// configuration section, the session's user localization, or helper objects it creates for
    /// that call, so the methods can be called in any order.
    /// </summary>
    public static class ModelHelper
    {
        #region Expression

        /// <summary>
        /// Converts a dynamic rule tree made of Newtonsoft JSON tokens into a
        /// FilterExpressionModel. The object must expose a condition and a rules collection. Each
        /// rule is either a nested group, handled by a recursive call, or a leaf with field, input,
        /// type, operator and value. Rules keep their input order, so a tree nested three groups
        /// deep yields three levels of FilterExpressionModel with leaf conditions at the bottom.
        /// </summary>
        public static FilterNodeModel LoadExpression(dynamic filters)
        {

            var node = new FilterExpressionModel();
            // Only the exact text AND selects FilterOperator.AND. Any other value, such as OR, a
            // lowercase and, or a missing condition, falls through to OR.
            node.Operator = filters.condition == "AND" ? FilterOperator.AND : FilterOperator.OR;

            // Conditions
            node.Conditions = new List<FilterNodeModel>();
            // Rules are visited in the order they appear in the collection, and that order carries
            // over into the Conditions list.
            foreach (var rule in filters.rules)
            {
                // A rule that carries its own rules member is treated as a group. Reading a member
                // the JSON object lacks yields null, so leaf rules take the else branch. Groups
                // become child expression nodes through recursion and are not flattened into this
                // level.
                if (rule.rules != null)
                {
                    node.Conditions.Add(
                        LoadExpression(rule)
                        );
                }
                else
                {
                    // Create Condition Value
                    var condition = new FilterConditionModel();
                    // Field id, input kind and type text are copied unchanged from the rule. The
                    // type text matters later, because AddConditionValue compares it against date
                    // and datetime to decide whether to normalise each value.
                    condition.IdField = rule.field;
                    condition.Input = rule.input;
                    condition.Type = rule.type;
                    // The operator key is read through the indexer and must name a
                    // ListFilterOperator member with matching case, or Enum.Parse throws. A
                    // missing key casts to a null string, which also makes Enum.Parse throw. A
                    // numeric string is accepted as the underlying enum value.
                    condition.Operator = (ListFilterOperator)Enum.Parse(typeof(ListFilterOperator), (string)rule["operator"]);

                    // The list is created before the null check. A rule whose value is JSON null
                    // therefore still ends up with an empty, non-null Values list.
                    condition.Values = new List<String>();
                    if (rule.value.Type != JTokenType.Null)
                    {
                        // A single scalar value becomes one entry. An array, as used by operators
                        // like "between", adds one entry per element, in order.
                        if (rule.value is JValue)
                            AddConditionValue(condition, ((JValue)rule.value).ToString(CultureInfo.InvariantCulture));
                        else
                            foreach (var val in rule.value)
                            {
                                // Array elements are added one at a time in array order, each
                                // converted by its own ToString. The scalar branch above formats
                                // with the invariant culture instead.
                                AddConditionValue(condition, val.ToString());
                            }
                    }

                    // Leaf conditions and nested groups share one Conditions list, so siblings
                    // keep the relative order they had in the incoming rules.
                    node.Conditions.Add((FilterNodeModel)condition);
                }

            }
            return node;

        }

        /// <summary>
        /// Appends one value to the condition, reformatting it first when the condition type is
        /// date or datetime. The type check is exact and case-sensitive, so any other type text,
        /// including null, stores the value unchanged.
        /// </summary>
        private static void AddConditionValue(FilterConditionModel condition, string value)
        {
            if (condition.Type == "date" || condition.Type == "datetime")
                value = (DateTime.Parse(value)).ToString(CultureInfo.InvariantCulture);

            condition.Values.Add(value);
        }

        /// <summary>
        /// Turns one free-text search string into an OR expression with one condition per
        /// searchable column that can hold the searched value. Each column starts as TextContains
        /// on the raw text, and its kind then switches it to equality, rewrites the value, or drops
        /// it. For example, searching 42 keeps a text column as TextContains 42, gives a numeric
        /// column Equals 42, and drops boolean columns, because 42 is neither true nor false.
        /// </summary>
        public static async Task<FilterExpressionModel> CreateExpressionFullText(List<ColumnAppearanceModel> columns,
            string search)
        {
            var expression = new FilterExpressionModel();
            expression.Operator = FilterOperator.OR;

            expression.Conditions = new List<FilterNodeModel>();
            // A single PackageActions instance serves every lookup in the loop: the awaited
            // template data lookups and the domain type lookups for system columns.
            PackageActions packageActions = new PackageActions();

            // Columns not flagged IsSearchable never get a condition. If no column qualifies, the
            // method returns an OR expression with an empty Conditions list.
            foreach (var column in columns.Where(c => c.IsSearchable))
            {
                // Per-column defaults are the raw search text, included, matched with
                // TextContains. The branches below only turn addItem off or change the operator
                // and value; none of them turns addItem back on.
                string searchValue = search;
                bool addItem = true;
                var filterOperator = ListFilterOperator.TextContains;
                DomainDataType searchType;

                // ListColumnInfo sorts the column id into one of the three kinds handled below.
                // Application data needs a template lookup, template role columns are always
                // skipped, and everything else is treated as a system column.
                ListColumnInfo col = new ListColumnInfo(column.Id);

                if (col.IsApplicationData)
                {
                    // Awaited one column at a time, so a search over many application-data columns
                    // makes that many sequential lookups. The result supplies both the control
                    // type and the domain data type used below.
                    var data = await packageActions.GetTemplateDataRenderInfo(col.ItemId.Value);
                    searchType = data.DataType;
                    // The control type is checked before the data type. Image, rich-text, file and
                    // multi-value controls are never searched, and a checkbox is matched by
                    // equality whatever its domain data type. Only the default branch goes on to
                    // look at the data type.
                    switch (data.ControlType)
                    {
                        case Qframework.Common.ControlType.Image:
                        case Qframework.Common.ControlType.Wysiwyg:
                        case Qframework.Common.ControlType.MultiSelect:
                        case Qframework.Common.ControlType.File:
                        case Qframework.Common.ControlType.CheckBoxList:
                        case Qframework.Common.ControlType.ListBox:
                            addItem = false;
                            break;
                        case Qframework.Common.ControlType.CheckBox:
                            bool isBool;

                            // A checkbox column joins the search only when the text parses as a
                            // boolean, such as true or False. It is then matched by equality on
                            // the original text, because searchValue is left as typed.
                            if (bool.TryParse(search, out isBool))
                            {
                                filterOperator = ListFilterOperator.Equals;
                            }
                            else
                            {
                                //nothing to search in checkbox
                                addItem = false;
                            }
                            break;
                        default:
                            // Reached for every other control type; the domain data type now
                            // decides the operator and value.
                            switch (searchType)
                            {
                                case DomainDataType.Boolean:
                                    bool b;
                                    // A boolean data column matches by equality only when
                                    // bool.TryParse accepts the text, which means true or false in
                                    // any casing, with surrounding whitespace allowed.
                                    if (bool.TryParse(search, out b))
                                    {
                                        filterOperator = ListFilterOperator.Equals;
                                    }
                                    else
                                    {
                                        addItem = false;
                                    }
                                    break;
                                case DomainDataType.Decimal:
                                    double number;
                                    // double.TryParse reads the text with the current culture, and
                                    // the number is written back with the invariant culture, so
                                    // the stored value always uses a period. For example, where
                                    // the comma is the decimal separator, 1,5 parses to 1.5 and is
                                    // stored as 1.5. Text that is not a number drops the column.
                                    if (double.TryParse(search, out number))
                                    {
                                        filterOperator = ListFilterOperator.Equals;
                                        searchValue = number.ToString(CultureInfo.InvariantCulture);
                                    }
                                    else
                                    {
                                        addItem = false;
                                    }
                                    break;
                                case DomainDataType.DateTime:
                                    DateTime dateValue;
                                    // A date data column joins the search only when the text
                                    // parses as a date. The condition then compares by equality
                                    // against the search text exactly as typed, not against a
                                    // reformatted date.
                                    if (DateTime.TryParse(search, out dateValue))
                                    {
                                        filterOperator = ListFilterOperator.Equals;
                                    }
                                    else
                                    {
                                        addItem = false;
                                    }
                                    break;
                                // File columns are never searched, even though their control type
                                // reached the default branch.
                                case DomainDataType.File:
                                case DomainDataType.PersistentFile:
                                    addItem = false;
                                    break;
                                // Any other domain type, plain text for instance, keeps the
                                // TextContains default with the raw search text.
                                default:
                                    filterOperator = ListFilterOperator.TextContains;
                                    break;
                            }
                            break;
                    }
                }
                else if (col.IsTemplateRole)
                {
                    // Template role columns are always left out of a free-text search.
                    addItem = false;
                }
                else
                {
                    // System columns are classified by their SystemColumnType, and the switch
                    // below decides inclusion and operator from it.
                    var type = col.ColumnType.GetSystemColumnType();
                    searchType = packageActions.GetDomainDataType(type);

                    // Column types on the non-searchable list are excluded here. The switch that
                    // follows still runs, but it can only set addItem to false, so an excluded
                    // column stays excluded whatever the search text.
                    if (ListColumnHelper.GetNonSearchableColumnTypes().Contains(col.ColumnType))
                    {
                        addItem = false;
                    }

                    switch (type)
                    {
                        // System boolean columns follow the same rule as boolean data columns:
                        // they are included with Equals only for text that parses as true or
                        // false.
                        case SystemColumnType.Boolean:
                            bool isBool;
                            if (bool.TryParse(search, out isBool))
                            {
                                filterOperator = ListFilterOperator.Equals;
                            }
                            else
                            {
                                addItem = false;
                            }
                            break;
                        case SystemColumnType.Number:
                        case SystemColumnType.Number64:
                            long number;
                            // The text must parse as a long, so 3.5 or plain words drop the
                            // column. A valid number is rewritten in invariant form, so an input
                            // of 007 is stored as 7.
                            if (long.TryParse(search, out number))
                            {
                                filterOperator = ListFilterOperator.Equals;
                                searchValue = number.ToString(CultureInfo.InvariantCulture);
                            }
                            else
                            {
                                addItem = false;
                            }
                            break;
                        // System date columns behave like date data columns: they are included
                        // only for parseable text, compared with Equals against the unmodified
                        // search string.
                        case SystemColumnType.DateTime:
                            DateTime dateValue;
                            if (DateTime.TryParse(search, out dateValue))
                            {
                                filterOperator = ListFilterOperator.Equals;
                            }
                            else
                            {
                                addItem = false;
                            }
                            break;
                        // File and large text columns never take part in the search, whatever was
                        // typed.
                        case SystemColumnType.File:
                        case SystemColumnType.LargeText:
                        case SystemColumnType.LargeTextAndDescription:
                            addItem = false;
                            break;
                        default:
                            filterOperator = ListFilterOperator.TextContains;
                            break;
                    }
                }

                // Each kept column becomes one leaf holding a single value, joined by the
                // top-level OR, so a row matches when any one column matches.
                if (addItem)
                {
                    var condition = new FilterConditionModel();
                    condition.IdField = column.Id;
                    condition.Operator = filterOperator;
                    condition.Values = new List<String>();
                    condition.Values.Add(searchValue);
                    expression.Conditions.Add((FilterNodeModel)condition);
                }
            }
            return expression;
        }

        #endregion

        #region WPFSite Methods

        /// <summary>
        /// Returns the enum member names, as strings boxed into objects, that may be chosen when
        /// creating a list item of the given type. Each call builds a fresh list.
        /// </summary>
        public static List<object> GetEnumValidToCreateListItem(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.PackageView:
                    return new List<object>
                    {
                        ViewType.MyActions.ToString(), ViewType.ActionDiagram.ToString(),
                        ViewType.FlowOverview.ToString(), ViewType.ActionsDashboard.ToString(),
                        ViewType.FlowsDashboard.ToString(), ViewType.ProcessOverview.ToString(),
                        ViewType.MyRespondedTasks.ToString(), ViewType.TasksDashboard.ToString(),
                        ViewType.FlowsOverview.ToString(), ViewType.MyWork.ToString(), ViewType.TasksOverview.ToString(),
                        ViewType.MyTasks.ToString(), ViewType.TaskDiagram.ToString(),
                        ViewType.FlowDiagram.ToString()
                    };
                case ItemType.KPI:
                    return new List<object>
                    {
                        KpiType.ActionCount.ToString(), KpiType.ActionDistribution.ToString(),
                        KpiType.AverageTaskDuration.ToString(), KpiType.AverageTaskDurationInDays.ToString(),
                        KpiType.CurrentFlows.ToString(),
                        KpiType.MaximumTaskDuration.ToString(), KpiType.MaximumTaskDurationInDays.ToString(),
                        KpiType.MinimumTaskDuration.ToString(), KpiType.MinimumTaskDurationInDays.ToString(),
                        KpiType.ResolvedFlows.ToString(), KpiType.ResolvedFlowsDistribution.ToString(),
                        KpiType.ResolvedFlowsDurationInDays.ToString(),
                        KpiType.ResolvedTasks.ToString(), KpiType.ResolvedTasksDistribution.ToString(),
                        KpiType.ResolvedTasksDurationInDays.ToString(), KpiType.ResolvedTasksTraceDurationInDays.ToString(),
                        KpiType.TotalActions.ToString()
                    };
                case ItemType.Chart:
                    return new List<object>
                    {
                        ChartType.ActionDoughnutChart.ToString(), ChartType.ActionTimeline.ToString(),
                        ChartType.ActionLineChart.ToString(), ChartType.ActionLoadVsCompletionLineChart.ToString(),
                        ChartType.TaskDoughnutChart.ToString(), ChartType.FlowLoadVsCompletionBarChart.ToString(), ChartType.FlowDiagram.ToString(),
                        ChartType.ActionTypeSummary.ToString(), ChartType.ActionLoadVsCompletionBarChart.ToString(), ChartType.FlowLoadVsCompletionLineChart.ToString(),
                        ChartType.FlowDistribution.ToString(), ChartType.FlowLineChart.ToString(),
                        ChartType.FlowOverview.ToString(), ChartType.TaskTimeline.ToString(), ChartType.FlowTypeTimeline.ToString(),
                        ChartType.FlowDoughnutChart.ToString(), ChartType.TaskLineChart.ToString(), ChartType.FlowTypeSummary.ToString(),
                        ChartType.TaskTypeSummary.ToString()
                    };
                case ItemType.Dashboard:
                    return new List<object>
                    {
                        CustomDashboardType.MyDashboard.ToString(), CustomDashboardType.PublicDashboard.ToString()
                    };

                // Any other item type, WorkQueueInbox included, offers nothing to choose and gets
                // an empty list.
                default:
                    return new List<object>();
            }
        }

        /// <summary>
        /// Builds a view model that renders a chart's data. The chart type selects which ViewModel
        /// subclass to create, and the chart's columns, filters, sorts, paging and parameters are
        /// then carried over onto it.
        /// </summary>
        public static ViewModel GetViewModel(ChartModel chart)
        {
            ViewModel vm = null;

            // The list view type is derived from the chart type before the switch, and every
            // subclass constructor below receives it.
            ViewType viewType = ListColumnHelper.GetListType(chart.ChartType);
            switch (chart.ChartType)
            {
                case ChartType.ActionDoughnutChart:
                case ChartType.ActionLoadVsCompletionBarChart:
                case ChartType.ActionLoadVsCompletionLineChart:
                case ChartType.ActionLineChart:
                case ChartType.ActionTimeline:
                case ChartType.ActionTypeSummary:
                    vm = new ActionViewModel(viewType);
                    break;
                case ChartType.FlowDiagram:
                case ChartType.FlowDistribution:
                    vm = new FlowViewModel(viewType);
                    break;
                case ChartType.FlowDoughnutChart:
                case ChartType.FlowLineChart:
                case ChartType.FlowTypeTimeline:
                    vm = new NotificationViewModel(viewType);
                    break;
                case ChartType.FlowLoadVsCompletionBarChart:
                case ChartType.FlowLoadVsCompletionLineChart:
                case ChartType.FlowOverview:
                case ChartType.FlowTypeSummary:
                case ChartType.TaskDoughnutChart:
                case ChartType.TaskLineChart:
                    vm = new TaskViewModel(viewType);
                    break;
                case ChartType.TaskTypeSummary:
                case ChartType.TaskTimeline:
                    vm = new TemplateViewModel(viewType);
                    break;
            }

            // Chart types not named in the switch leave vm null and fall back to a plain ViewModel
            // built without a view type, so the property copying below always has a target.
            vm = vm ?? new ViewModel();
            vm.Columns = chart.Columns;
            vm.FilterConditions = chart.FilterConditions;
            vm.PackageId = chart.PackageId;
            vm.SortConditions = chart.SortConditions;
            vm.PageSize = chart.PageSize;
            vm.PageButtonCount = chart.PageButtonCount;
            vm.ParameterConditions = chart.ParameterConditions;
            return vm;
        }

        /// <summary>
        /// Returns the tool operations counted as security tools, ManageSecurity and Qops. A new
        /// list is built on every call, so a caller can add to or remove from the result without
        /// affecting any other caller.
        /// </summary>
        public static List<ToolOperation> GetSecurityToolOperations()
        {
            var toolOperations = new List<ToolOperation>
            {
                ToolOperation.ManageSecurity,
                ToolOperation.Qops
            };

            return toolOperations;
        }

        /// <summary>
        /// Picks the localized title and description for the dialog that creates a new item of the
        /// given type. Types without a case get a view model whose Title and Description are left
        /// unset.
        /// </summary>
        public static TitleDescriptionViewModel GetTitleAndDescription(ItemType itemType)
        {
            var vm = new TitleDescriptionViewModel();
            switch (itemType)
            {
                case ItemType.PackageView:
                    vm.Title = Resources.NewView;
                    vm.Description = Resources.SelectPackageForViewDescription;
                    break;
                case ItemType.Chart:
                    vm.Title = Resources.NewChart;
                    vm.Description = Resources.SelectPackageForChartDescription;
                    break;
                case ItemType.KPI:
                    vm.Title = Resources.NewKpi;
                    vm.Description = Resources.SelectPackageForKpiDescription;
                    break;
                case ItemType.Dashboard:
                    vm.Title = Resources.NewDashboard;
                    vm.Description = Resources.SelectPackageForDashboardDescription;
                    break;
                case ItemType.WorkQueueInbox:
                    vm.Title = Resources.NewWorkQueueView;
                    vm.Description = Resources.SelectPackageForWorkQueueViewDescription;
                    break;
                default:
                    break;
            }
            return vm;
        }

        /// <summary>
        /// Maps step form ids from the site configuration to one of their URLs. urlType selects
        /// which URL and must be exactly urlFlow or urlTemplate, compared case-sensitively; any
        /// other value yields an empty dictionary.
        /// </summary>
        internal static Dictionary<Guid, string> GetStepCustomForms(string urlType)
        {
            var section = FennorixSiteConfigurationSection.GetFennorixConfig();
            var returndict = new Dictionary<Guid, string>();

            foreach (StepForm s in section.StepForms)
            {
                // Entries whose selected URL is null or empty are skipped, so the dictionary holds
                // only forms that define a URL of the requested kind.
                if ((urlType == "urlFlow" && !String.IsNullOrEmpty(s.UrlFlow))
                    || (urlType == "urlTemplate" && !String.IsNullOrEmpty(s.UrlTemplate)))
                {
                    // Dictionary.Add throws ArgumentException on a repeated key. Two configured
                    // step forms with the same id and a URL of the requested kind therefore make
                    // the whole call throw.
                    returndict.Add(s.Id, urlType == "urlFlow" ? s.UrlFlow : s.UrlTemplate);
                }
            }

            return returndict;

        }

        /// <summary>
        /// Returns the details URL of the first configured step form whose id equals the given id,
        /// exactly as stored, which may itself be empty. When no form matches, the result is an
        /// empty string, not null.
        /// </summary>
        internal static string GetStepDetailsUrl(Guid templatestepId)
        {
            var section = FennorixSiteConfigurationSection.GetFennorixConfig();

            foreach (StepForm s in section.StepForms)
            {
                if (s.Id == templatestepId) return s.UrlDetails;
            }

            return "";
        }

        /// <summary>
        /// Resolves the flow form name for a step class. The fallback FlowStepDetails is returned
        /// both when no configured form matches and when the matching form has an empty UrlFlow, so
        /// callers always get a non-empty name.
        /// </summary>
        internal static string GetFlowStepCustomForm(Guid stepClassId)
        {
            var section = FennorixSiteConfigurationSection.GetFennorixConfig();

            foreach (StepForm s in section.StepForms)
            {
                if (s.Id == stepClassId)
                {
                    return !string.IsNullOrEmpty(s.UrlFlow) ? s.UrlFlow : "FlowStepDetails";
                }
            }
            return "FlowStepDetails";
        }

        /// <summary>
        /// Finds the default custom form whose Name equals the given name exactly, taking the first
        /// match in configuration order. With no match, a new empty CustomFormModel is returned
        /// instead of null, so callers need no null check.
        /// </summary>
        internal static CustomFormModel GetDefaultCustomForm(string name)
        {
            var section = FennorixSiteConfigurationSection.GetFennorixConfig();

            foreach (CustomFormModel form in section.DefaultCustomForms)
            {
                if (form.Name == name)
                {
                    return form;
                }
            }

            return new CustomFormModel();

        }

        /// <summary>
        /// Builds the navigation links for a flow or task page, chosen by the currentPage name.
        /// Edit and view links depend on the user's package permissions for the version. Their
        /// Target opens the page in the same window when the flow uses a custom MVC form and in a
        /// new window otherwise. An unrecognised page name yields an empty list.
        /// </summary>
        public static List<LinkItem> GetPageLinks(string currentPage, Guid flowId, Guid taskId, Guid versionId, UrlHelper urlHelper)
        {
            var links = new List<LinkItem>();

            if (currentPage == "DisplayAction")
            {
                var isDisplayTaskCustomForm = new FlowActions().IsDisplayTaskCustomFormMvc(flowId, taskId);
                // Target is set only on links that may lead to a custom form; the other links
                // leave it at its default.
                var target = isDisplayTaskCustomForm ? "_self" : "_blank";

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("GoToMyTask", "Flow", new { area = "", id = flowId, t = taskId }),
                    Description = Qframework.Web.Mvc.Properties.Resources.GoToMyTask,
                    Target = target
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("TaskView", "Flow", new { area = "", id = flowId, t = taskId }),
                    Description = Resources.TaskDetails
                });

                // The route id here is a fixed view id string, not the flow or task id passed in.
                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("ShowView", "Views", new { area = "", fromDashboard = false, id = "7f04bb9f-b599-4e09-a1e7-66a29027d4b7" }),
                    Description = Resources.MyTasks
                });
            }
            else if (currentPage == "Display")
            {
                // The edit link appears only when the user may operate on flows and tasks of this
                // version; the details and active task links are added regardless.
                var canEditFlow = new PackageActions().IsOperationAllowed(Common.PackageOperation.DoOperationToFlowsAndTasks, versionId);
                if (canEditFlow)
                {
                    var isEditCustomForm = new FlowActions().IsEditCustomFormMvc(flowId);
                    var target = isEditCustomForm ? "_self" : "_blank";

                    links.Add(new LinkItem()
                    {
                        Url = urlHelper.Action("Edit", "Flow", new { area = "", id = flowId }),
                        Description = Resources.EditFlow,
                        Target = target
                    });
                }

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Details", "Flow", new { area = "", id = flowId }),
                    Description = Resources.FlowDetails
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("ShowActiveTasks", "Views", new { area = "", id = flowId }),
                    Description = Resources.FlowActiveTasks
                });

            }
            else if (currentPage == "DisplayTask")
            {
                // On a task page both flow links require the Preview operation, so without it the
                // list comes back empty.
                var canViewFlow = new PackageActions().IsOperationAllowed(Common.PackageOperation.Preview, versionId);
                if (canViewFlow)
                {
                    var isDisplayCustomForm = new FlowActions().IsDisplayCustomFormMvc(flowId);
                    var target = isDisplayCustomForm ? "_self" : "_blank";

                    links.Add(new LinkItem()
                    {
                        Url = urlHelper.Action("Display", "Flow", new { area = "", id = flowId }),
                        Description = Resources.ViewFlow,
                        Target = target
                    });

                    links.Add(new LinkItem()
                    {
                        Url = urlHelper.Action("Details", "Flow", new { area = "", id = flowId }),
                        Description = Resources.FlowDetails
                    });
                }
            }
            else if (currentPage == "Edit")
            {
                var isDisplayCustomForm = new FlowActions().IsDisplayCustomFormMvc(flowId);
                var target = isDisplayCustomForm ? "_self" : "_blank";

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Display", "Flow", new { area = "", id = flowId }),
                    Description = Resources.ViewFlow,
                    Target = target
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("ShowActiveTasks", "Views", new { area = "", id = flowId }),
                    Description = Resources.FlowActiveTasks
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Details", "Flow", new { area = "", id = flowId }),
                    Description = Resources.FlowDetails
                });
            }
            else if (currentPage == "Details")
            {
                // One FlowActions instance answers both the display and the edit custom form
                // checks for this page.
                var flowActions = new FlowActions();
                var isDisplayCustomForm = flowActions.IsDisplayCustomFormMvc(flowId);
                var targetDisplay = isDisplayCustomForm ? "_self" : "_blank";

                var canEditFlow = new PackageActions().IsOperationAllowed(Common.PackageOperation.DoOperationToFlowsAndTasks, versionId);
                if (canEditFlow)
                {
                    var isEditCustomForm = flowActions.IsEditCustomFormMvc(flowId);
                    var targetEdit = isEditCustomForm ? "_self" : "_blank";

                    links.Add(new LinkItem()
                    {
                        Url = urlHelper.Action("Edit", "Flow", new { area = "", id = flowId }),
                        Description = Resources.EditFlow,
                        Target = targetEdit
                    });
                }

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("ShowActiveTasks", "Views", new { area = "", id = flowId }),
                    Description = Resources.FlowActiveTasks
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Display", "Flow", new { area = "", id = flowId }),
                    Description = Resources.ViewFlow,
                    Target = targetDisplay
                });

            }
            else if (currentPage == "ActiveTasks")
            {
                var flowActions = new FlowActions();
                var isDisplayCustomForm = flowActions.IsDisplayCustomFormMvc(flowId);
                var targetDisplay = isDisplayCustomForm ? "_self" : "_blank";

                var canEditFlow = new PackageActions().IsOperationAllowed(Common.PackageOperation.DoOperationToFlowsAndTasks, versionId);
                if (canEditFlow)
                {
                    var isEditCustomForm = flowActions.IsEditCustomFormMvc(flowId);
                    var targetEdit = isEditCustomForm ? "_self" : "_blank";

                    links.Add(new LinkItem()
                    {
                        Url = urlHelper.Action("Edit", "Flow", new { area = "", id = flowId }),
                        Description = Resources.EditFlow,
                        Target = targetEdit
                    });
                }

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Details", "Flow", new { area = "", id = flowId }),
                    Description = Resources.FlowDetails
                });

                links.Add(new LinkItem()
                {
                    Url = urlHelper.Action("Display", "Flow", new { area = "", id = flowId }),
                    Description = Resources.ViewFlow,
                    Target = targetDisplay
                });
            }

            // Links are sorted by their localized Description with the default string comparer.
            // The order on screen therefore follows the translated text, not the order in which
            // the links were added above.
            links = links.OrderBy(l => l.Description).ToList();
            return links;
        }
        #endregion

        #region View and Chart Default Columns and Sorting
        /// <summary>
        /// Creates a view with Guid.Empty as its list id, the given package and owner, ten rows per
        /// page and five pager buttons, then adds the default columns and sort conditions for its
        /// view type. It only appends to Columns and SortConditions, so it relies on the ViewModel
        /// constructor providing both lists.
        /// </summary>
        internal static ViewModel GetDefaultViewModel(ViewType viewType, Guid packageId, Guid viewOwner)
        {
            var view = new ViewModel(viewType) { ListId = Guid.Empty, PackageId = packageId, ListOwner = viewOwner, PageButtonCount = 5, PageSize = 10 };
            switch (viewType)
            {
                // Several view types share one default set. FlowDiagram and FlowsOverview, for
                // example, both use the template columns sorted by package name.
                case ViewType.FlowDiagram:
                case ViewType.FlowsOverview:
                    view.Columns.AddRange(DefaultTemplateViewColumns());
                    view.SortConditions.AddRange(DefaultTemplateViewSortConditions());
                    break;
                case ViewType.FlowOverview:
                case ViewType.FlowsDashboard:
                    view.Columns.AddRange(DefaultFlowsViewColumns());
                    view.SortConditions.AddRange(DefaultFlowsViewSortConditions());
                    break;
                case ViewType.MyTasks:
                    view.Columns.AddRange(DefaultTasksViewColumns());
                    view.SortConditions.AddRange(DefaultTasksViewSortConditions());
                    break;
                case ViewType.MyWork:
                    view.Columns.AddRange(DefaultNotificationViewColumns());
                    view.SortConditions.AddRange(DefaultNotificationViewSortConditions());
                    break;
                case ViewType.TaskDiagram:
                case ViewType.TasksOverview:
                case ViewType.TasksDashboard:
                case ViewType.ProcessOverview:
                    view.Columns.AddRange(DefaultTasksToViewColumns());
                    view.SortConditions.AddRange(DefaultTasksToViewSortConditions());
                    break;
                case ViewType.MyRespondedTasks:
                    view.Columns.AddRange(DefaultMyRespondedTasksViewColumns());
                    view.SortConditions.AddRange(DefaultMyRespondedTasksViewSortConditions());
                    break;
                case ViewType.MyActions:
                    view.Columns.AddRange(DefaultActionsViewColumns());
                    view.SortConditions.AddRange(DefaultActionsViewSortConditions());
                    break;
                case ViewType.ActionDiagram:
                case ViewType.ActionsDashboard:
                    view.Columns.AddRange(DefaultActionsToViewColumns());
                    view.SortConditions.AddRange(DefaultActionsToViewSortConditions());
                    break;
                case ViewType.WorkQueueInbox:
                    view.Columns.AddRange(DefaultWorkQueueInboxViewColumns());
                    view.SortConditions.AddRange(DefaultWorkQueueInboxViewSortConditions());
                    break;
                // IndividualAssignment, like any unlisted view type, gets no default columns or
                // sorting.
                case ViewType.IndividualAssignment:
                    break;
                default:
                    break;
            }

            return view;
        }

        /// <summary>
        /// Follows the same pattern as GetDefaultViewModel for charts: a Guid.Empty id, five pager
        /// buttons, and column and sort sets picked by chart type. PageSize is not set here, and
        /// the chart-to-set mapping differs from the view mapping; TaskTypeSummary, for example,
        /// uses the template columns.
        /// </summary>
        internal static ChartModel GetDefaultChartModel(ChartType chartType, Guid packageId, Guid owner)
        {
            var model = new ChartModel { Id = Guid.Empty, PackageId = packageId, ChartType = chartType, ChartOwner = owner, PageButtonCount = 5 };
            switch (chartType)
            {
                case ChartType.TaskTypeSummary:
                case ChartType.TaskTimeline:
                    model.Columns.AddRange(DefaultTemplateViewColumns());
                    model.SortConditions.AddRange(DefaultTemplateViewSortConditions());
                    break;
                case ChartType.FlowDiagram:
                case ChartType.FlowDistribution:
                    model.Columns.AddRange(DefaultFlowsViewColumns());
                    model.SortConditions.AddRange(DefaultFlowsViewSortConditions());
                    break;
                case ChartType.TaskLineChart:
                case ChartType.TaskDoughnutChart:
                    model.Columns.AddRange(DefaultTasksViewColumns());
                    model.SortConditions.AddRange(DefaultTasksViewSortConditions());
                    break;
                case ChartType.FlowTypeTimeline:
                    model.Columns.AddRange(DefaultNotificationViewColumns());
                    model.SortConditions.AddRange(DefaultNotificationViewSortConditions());
                    break;
                case ChartType.FlowLoadVsCompletionLineChart:
                case ChartType.FlowLoadVsCompletionBarChart:
                case ChartType.FlowOverview:
                case ChartType.FlowDoughnutChart:
                case ChartType.FlowLineChart:
                case ChartType.FlowTypeSummary:
                    model.Columns.AddRange(DefaultTasksToViewColumns());
                    model.SortConditions.AddRange(DefaultTasksToViewSortConditions());
                    break;
                case ChartType.ActionLineChart:
                case ChartType.ActionDoughnutChart:
                    model.Columns.AddRange(DefaultActionsViewColumns());
                    model.SortConditions.AddRange(DefaultActionsViewSortConditions());
                    break;
                case ChartType.ActionLoadVsCompletionLineChart:
                case ChartType.ActionTimeline:
                case ChartType.ActionTypeSummary:
                    model.Columns.AddRange(DefaultActionsToViewColumns());
                    model.SortConditions.AddRange(DefaultActionsToViewSortConditions());
                    break;
                // Chart types without a case here, such as ActionLoadVsCompletionBarChart, keep
                // empty column and sort lists.
                default:
                    break;
            }

            return model;
        }

        /// <summary>
        /// Each default column builder uses a ListColumnType member's name as the column id and
        /// looks up the header with that same name through WebUtilities.GetTranslatedMessage.
        /// Renaming a member therefore changes both the id and the translation key.
        /// </summary>
        private static List<ColumnAppearanceModel> DefaultTemplateViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();
            var column = ListColumnType.VisibleColumnByName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.VisibleColumnByName.ToString())));
            column = ListColumnType.CreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.CreationDateTime.ToString())));
            column = ListColumnType.CreationColumnByName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.CreationColumnByName.ToString())));

            return columns;
        }

        /// <summary>
        /// Every default sort builder returns exactly one ascending sort condition, keyed and
        /// labelled the same way as the columns.
        /// </summary>
        private static List<SortCondition> DefaultTemplateViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.PackageName;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.PackageName.ToString())));

            return sorts;
        }

        /// <summary>
        /// Only the flows set passes an explicit alignment: number, name and creation time are
        /// right aligned and Age is centred. The other builders use the ColumnAppearanceModel
        /// default.
        /// </summary>
        private static List<ColumnAppearanceModel> DefaultFlowsViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.FlowNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.FlowNumber.ToString()), ItemHorizontalAlign.Right));
            column = ListColumnType.FlowName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.FlowName.ToString()), ItemHorizontalAlign.Right));
            column = ListColumnType.CreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.CreationDateTime.ToString()), ItemHorizontalAlign.Right));
            column = ListColumnType.Age;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.Age.ToString()), ItemHorizontalAlign.Center));
            return columns;

        }

        private static List<SortCondition> DefaultFlowsViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.FlowNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.FlowNumber.ToString())));

            return sorts;
        }

        private static List<ColumnAppearanceModel> DefaultTasksViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString()), ItemHorizontalAlign.Right));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.VersionName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.VersionName.ToString())));
            column = ListColumnType.TaskCreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskCreationDateTime.ToString())));

            return columns;
        }

        private static List<SortCondition> DefaultTasksViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.TaskNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));

            return sorts;
        }

        /// <summary>
        /// Matches the tasks set plus a TaskStatus column, and its task number column has no
        /// explicit alignment.
        /// </summary>
        private static List<ColumnAppearanceModel> DefaultNotificationViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.TaskStatus;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskStatus.ToString())));
            column = ListColumnType.VersionName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.VersionName.ToString())));
            column = ListColumnType.TaskCreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskCreationDateTime.ToString())));
            return columns;

        }

        private static List<SortCondition> DefaultNotificationViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.TaskNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));

            return sorts;
        }

        private static List<ColumnAppearanceModel> DefaultTasksToViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.ActionsTakenVersion;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionsTakenVersion.ToString())));
            column = ListColumnType.ActionsTakenCreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionsTakenCreationDateTime.ToString())));
            column = ListColumnType.TemplateName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TemplateName.ToString())));

            return columns;
        }

        private static List<SortCondition> DefaultTasksToViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.TaskNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));

            return sorts;
        }

        private static List<ColumnAppearanceModel> DefaultActionsToViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.ActionTakenVersion;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenVersion.ToString())));
            column = ListColumnType.ActionTakenCreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenCreationDateTime.ToString())));
            column = ListColumnType.WorkgroupName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.WorkgroupName.ToString())));
            column = ListColumnType.ActionTakenCreator;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenCreator.ToString())));

            return columns;
        }

        /// <summary>
        /// Both action-oriented sets sort by ActionTakenCreationDateTime ascending, where the
        /// task-oriented sets sort by task number.
        /// </summary>
        private static List<SortCondition> DefaultActionsToViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.ActionTakenCreationDateTime;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenCreationDateTime.ToString())));

            return sorts;
        }

        private static List<ColumnAppearanceModel> DefaultActionsViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.TaskStatus;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskStatus.ToString())));
            column = ListColumnType.ActionTakenVersion;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenVersion.ToString())));
            column = ListColumnType.ActionTakenCreationDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenCreationDateTime.ToString())));
            column = ListColumnType.ActionTakenStepName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenStepName.ToString())));
            column = ListColumnType.Age;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.Age.ToString())));

            return columns;
        }

        private static List<SortCondition> DefaultActionsViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.ActionTakenCreationDateTime;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.ActionTakenCreationDateTime.ToString())));

            return sorts;
        }

        private static List<ColumnAppearanceModel> DefaultMyRespondedTasksViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.ActionsTakenVersion;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionsTakenVersion.ToString())));
            column = ListColumnType.ResponseDateTime;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ResponseDateTime.ToString())));
            column = ListColumnType.Performer;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.Performer.ToString())));
            column = ListColumnType.TemplateName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TemplateName.ToString())));
            return columns;
        }

        private static List<SortCondition> DefaultMyRespondedTasksViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.TaskNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));

            return sorts;
        }

        /// <summary>
        /// The work queue inbox set combines task and flow identity with WorkGroups and Actors
        /// columns and sorts by task number.
        /// </summary>
        private static List<ColumnAppearanceModel> DefaultWorkQueueInboxViewColumns()
        {
            var columns = new List<ColumnAppearanceModel>();

            var column = ListColumnType.TaskNumber;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));
            column = ListColumnType.FlowName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.FlowName.ToString())));
            column = ListColumnType.TaskName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TaskName.ToString())));
            column = ListColumnType.ActionsTakenVersion;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.ActionsTakenVersion.ToString())));
            column = ListColumnType.WorkGroups;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.WorkGroups.ToString())));
            column = ListColumnType.Actors;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.Actors.ToString())));
            column = ListColumnType.TemplateName;
            columns.Add(new ColumnAppearanceModel(column.ToString(), WebUtilities.GetTranslatedMessage(ListColumnType.TemplateName.ToString())));
            return columns;
        }

        private static List<SortCondition> DefaultWorkQueueInboxViewSortConditions()
        {
            var sorts = new List<SortCondition>();

            var column = ListColumnType.TaskNumber;
            sorts.Add(new SortCondition(column.ToString(), SortDirection.Ascending, WebUtilities.GetTranslatedMessage(ListColumnType.TaskNumber.ToString())));

            return sorts;
        }
        #endregion

        #region DataReplacementHelper
        /// <summary>
        /// Replaces message tags in a given string.
        /// </summary>
        /// <param name="value">String to replace message tags</param>
        /// <returns>string</returns>
        public static string ReplaceTags(FlowModel flow, FlowStepModel step, string value)
        {
            // Tag replacement is delegated only when HasTag finds a tag; otherwise the same string
            // comes back untouched.
            if (TagMatchEvaluator.HasTag(value))
                return TagMatchEvaluator.ReplaceTags(value, flow, step);
            else
                return value;
        }
        #endregion

        #region File in GridView

        /// <summary>
        /// Joins the display text of all data instances into one string. Each value passes through
        /// WebUtilities.TruncateLargeText and then GetFormattedValue, and parts are separated by
        /// the user's list separator plus a space. With a separator of ;, the values a and b give
        /// a; b. An empty list returns null, not an empty string.
        /// </summary>
        internal static string GetDataValue(string dataTypeName, List<DataInstanceValue> dataInstances)
        {
            string returnValue = null;
            var separator = SessionManagerHelper.GetSessionManager<FennorixSessionManager>().SessionInformation.UserLocalization.ListSeparator + " ";

            if (dataInstances.Count >= 1)
            {
                returnValue = GetFormattedValue(dataTypeName, WebUtilities.TruncateLargeText(dataInstances[0].Value), dataInstances[0].Description);

                // The first value is written before the loop, so the separator appears only
                // between parts. An instance with an empty value still adds an empty part: a,
                // empty and c give a; ; c.
                for (int i = 1; i < dataInstances.Count; i++)
                {
                    returnValue += separator + GetFormattedValue(dataTypeName, WebUtilities.TruncateLargeText(dataInstances[i].Value), dataInstances[i].Description);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Formats one stored value for display in the user's localization. dataTypeName must be a
        /// name Type.GetType can resolve, such as System.Boolean, and null or empty means string.
        /// An unresolvable name makes Type.GetType return null, which matches none of the checks,
        /// so the value is returned as stored.
        /// </summary>
        internal static string GetFormattedValue(string dataTypeName, string value, string description)
        {
            // An empty value returns an empty string at once, and its description is dropped along
            // with it.
            if (string.IsNullOrEmpty(value)) return string.Empty;
            var localization = SessionManagerHelper.GetSessionManager<FennorixSessionManager>().SessionInformation.UserLocalization;
            Type type = typeof(string);
            if (!string.IsNullOrEmpty(dataTypeName))
            {
                type = Type.GetType(dataTypeName);
            }

            string returnvalue;
            if (type == typeof(bool))
            {
                returnvalue = localization.GetString(value.ParseBoolean());
            }
            else if (type == typeof(DateTime))
            {
                // Dates are parsed, moved from system time into the user's time zone, and only
                // then formatted.
                var date = (value.ParseDateTime().ConvertSystemTimeToUserTimeZone());
                returnvalue = localization.GetString(date);
            }
            else if (type == typeof(TimeSpan))
            {
                // TimeSpan values are read with ParseDateTime and shown through the localization's
                // time string.
                returnvalue = localization.GetTimeString(value.ParseDateTime());
            }
            else if (type == typeof(decimal))
            {
                // Decimal values are parsed and then rendered through the user's localization
                // instead of as stored text.
                returnvalue = localization.GetString(value.ParseDecimal());
            }
            else
            {
                returnvalue = value;
            }

            // A non-empty description is appended in parentheses, so value 5 with description Five
            // reads 5 (Five).
            if (!string.IsNullOrEmpty(description))
            {
                returnvalue += " (" + description + ")";
            }

            return returnvalue;
        }

        #endregion

    }
}
