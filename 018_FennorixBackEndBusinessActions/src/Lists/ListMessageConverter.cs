using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.BusinessLayer.Messages.Security;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// Turns the list conditions of messages (columns, filters, sorting, series, permissions) into
    /// those of the entities, and back.
    /// </summary>
    public static class ListMessageConverter
    {
        /// <summary>
        /// Null in gives null out, here and in most conversions below. Callers that need a list
        /// supply the empty one themselves.
        /// </summary>
        public static List<ListFilterCondition> ToEntities(IEnumerable<FilterCondition> filters)
        {
            return filters?.Select(ToEntity).ToList();
        }

        /// <summary>
        /// A parameter condition stays a parameter condition, with its parameter; any other filter
        /// becomes a plain condition. Values are copied into a new list, so changing one side
        /// leaves the other as it was. Missing values become an empty list.
        /// </summary>
        public static ListFilterCondition ToEntity(FilterCondition filter)
        {
            var parameter = filter as ParameterCondition;
            ListFilterCondition condition = parameter == null ? new ListFilterCondition()
                : new ListParameterCondition { ParameterId = parameter.ParameterId, ParameterName = parameter.ParameterName };
            condition.Id = filter.Id;
            condition.Operator = filter.Operator;
            condition.Values = filter.Values == null ? new List<string>() : new List<string>(filter.Values);
            return condition;
        }

        public static List<FilterCondition> ToMessages(IEnumerable<ListFilterCondition> filters)
        {
            return filters?.Select(ToMessage).ToList();
        }

        /// <summary>
        /// The reverse of ToEntity: list parameter conditions come back as parameter conditions,
        /// with copied values.
        /// </summary>
        public static FilterCondition ToMessage(ListFilterCondition filter)
        {
            var parameter = filter as ListParameterCondition;
            FilterCondition condition = parameter == null ? new FilterCondition()
                : new ParameterCondition { ParameterId = parameter.ParameterId, ParameterName = parameter.ParameterName };
            condition.Id = filter.Id;
            condition.Operator = filter.Operator;
            condition.Values = filter.Values == null ? new List<string>() : new List<string>(filter.Values);
            return condition;
        }

        /// <summary>
        /// The casts hold because ToEntity always makes a list parameter condition from a parameter
        /// condition, and ToMessage does the reverse.
        /// </summary>
        public static List<ListParameterCondition> ToEntities(IEnumerable<ParameterCondition> parameters)
        {
            return parameters?.Select(p => (ListParameterCondition)ToEntity(p)).ToList();
        }

        public static List<ParameterCondition> ToMessages(IEnumerable<ListParameterCondition> parameters)
        {
            return parameters?.Select(p => (ParameterCondition)ToMessage(p)).ToList();
        }

        /// <summary>
        /// Nested expressions are converted recursively. Missing conditions or sub-expressions
        /// become empty lists, while a null expression stays null.
        /// </summary>
        public static ListFilterExpression ToEntity(FilterExpression expression)
        {
            return expression == null ? null : new ListFilterExpression
            {
                Operator = expression.Operator,
                Conditions = ToEntities(expression.Conditions) ?? new List<ListFilterCondition>(),
                Expressions = (expression.Expressions ?? new List<FilterExpression>()).Select(ToEntity).ToList()
            };
        }

        public static FilterExpression ToMessage(ListFilterExpression expression)
        {
            return expression == null ? null : new FilterExpression
            {
                Operator = expression.Operator,
                Conditions = ToMessages(expression.Conditions) ?? new List<FilterCondition>(),
                Expressions = (expression.Expressions ?? new List<ListFilterExpression>()).Select(ToMessage).ToList()
            };
        }

        public static List<ListSortCondition> ToEntities(IEnumerable<SortCondition> sorts)
        {
            return sorts?.Select(s => new ListSortCondition { Id = s.Id, Direction = s.Direction, Name = s.Name }).ToList();
        }

        public static List<SortCondition> ToMessages(IEnumerable<ListSortCondition> sorts)
        {
            return sorts?.Select(s => new SortCondition(s.Id, s.Direction, s.Name)).ToList();
        }

        public static List<ListColumnAppearance> ToEntities(IEnumerable<ColumnAppearance> columns)
        {
            return columns?.Select(c => new ListColumnAppearance { Id = c.Id, Name = c.Name, HorizontalAlign = c.HorizontalAlign }).ToList();
        }

        public static List<ColumnAppearance> ToMessages(IEnumerable<ListColumnAppearance> columns)
        {
            return columns?.Select(c => new ColumnAppearance(c.Id, c.Name) { HorizontalAlign = c.HorizontalAlign }).ToList();
        }

        public static ChartSeriesAppearance ToEntity(SeriesAppearance series)
        {
            return series == null ? null : new ChartSeriesAppearance { Id = series.Id, Name = series.Name, Color = series.Color };
        }

        public static SeriesAppearance ToMessage(ChartSeriesAppearance series)
        {
            return series == null ? null : new SeriesAppearance(series.Id) { Name = series.Name, Color = series.Color };
        }

        /// <summary>
        /// Unlike the other conversions, a null list gives an empty one, and permissions without a
        /// security role are dropped.
        /// </summary>
        public static List<PackageItemPermission> ToEntities(IEnumerable<PackageItemPermissionMessage> permissions)
        {
            return permissions?.Where(p => p.SecurityRole != null)
                .Select(p => new PackageItemPermission { SecurityRoleId = p.SecurityRole.Id, Permission = p.Permission }).ToList()
                ?? new List<PackageItemPermission>();
        }

        /// <summary>
        /// Only the role's id is carried back.
        /// </summary>
        public static List<PackageItemPermissionMessage> ToMessages(IEnumerable<PackageItemPermission> permissions)
        {
            return permissions?.Select(p => new PackageItemPermissionMessage { SecurityRole = new SimpleSecurityRoleMessage(p.SecurityRoleId), Permission = p.Permission }).ToList();
        }

        /// <summary>
        /// The constraints of a list request: the list's packages, the columns, filters, sorting
        /// and page it asks for, and the user whose own rows it lists (none for every user's).
        /// </summary>
        public static PackageListConstraints ToConstraints(ListRequest request, List<Guid> packages, Guid userId)
        {
            // Missing columns, filters and sorts become empty lists. Page size and page are passed
            // as given.
            return new PackageListConstraints
            {
                PackageList = packages,
                UserId = userId,
                Columns = (request.ColumnsToRetrieve ?? new List<ColumnDescriptionBase>()).Select(c => c.Id).ToList(),
                FilterConditions = ToEntities(request.Filters) ?? new List<ListFilterCondition>(),
                FilterExpression = ToEntity(request.FilterExpression),
                SortConditions = ToEntities(request.SortConditions) ?? new List<ListSortCondition>(),
                PageSize = request.PageSize,
                PageToRetrieve = request.PageToRetrieve
            };
        }
    }
}
