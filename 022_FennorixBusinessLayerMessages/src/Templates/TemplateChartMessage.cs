/*
 * Carries a chart template definition as a session-bound request: its name, column layout, sort,
 * filter and parameter conditions, paging, permissions, owning package, and graphic settings for
 * measure, dimensions and aggregation. Its only behaviour is ordering, which compares templates by
 * Name so that lists of them sort alphabetically.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    [Serializable]
    public class TemplateChartMessage : BaseRequestWithSession, IComparable<TemplateChartMessage>, IPackageRequest
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public List<ColumnAppearance> Columns { get; set; }
        public List<SortCondition> SortConditions { get; set; }
        public List<FilterCondition> FilterConditions { get; set; }
        public FilterExpression FilterExpression { get; set; }
        public List<PackageItemPermissionMessage> Permissions { get; set; }
        public int PageSize { get; set; }
        public int PageButtonCount { get; set; }
        public Guid ChartOwner { get; set; }
        public ChartType ChartType { get; set; }
        public Guid PackageId { get; set; }
        public Int64 PackageCorrelativeId { get; set; }
        public Guid ChartId { get; set; }
        public Boolean IsHighlightChart { get; set; }
        public Boolean RestrictPermissions { get; set; }
        public Boolean PerformRecursiveQuery { get; set; }

        public List<ParameterCondition> ParameterConditions { get; set; }

        public GraphicChartType GraphicType { get; set; }
        public SeriesAppearance Measure { get; set; }
        public List<SeriesAppearance> Dimensions { get; set; }
        public AggregateFunction Aggregation { get; set; }

        public int CompareTo(TemplateChartMessage other)
        {
            // Relies on string.CompareTo, which is culture-sensitive. A null Name on this instance
            // or a null other throws, while a null other.Name places this instance after it.
            return Name.CompareTo(other.Name);
        }
    }
}
