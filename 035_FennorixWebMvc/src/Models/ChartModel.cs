using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A chart: its type, package and owner, and the list (columns, sort, filters, parameters,
    /// paging) whose rows it draws.
    /// </summary>
    public class ChartModel : IFilterExpressionModel
    {
        public Guid Id { get; set; }
        public Guid PackageId { get; set; }
        public Guid ChartOwner { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ChartType ChartType { get; set; }
        /// <summary>
        /// The lists and the filter start empty rather than null, so a new chart can be read
        /// without null checks.
        /// </summary>
        public List<ColumnAppearanceModel> Columns { get; set; } = new List<ColumnAppearanceModel>();
        public List<SortCondition> SortConditions { get; set; } = new List<SortCondition>();
        public FilterExpressionModel FilterConditions { get; set; } = new FilterExpressionModel();
        public List<ParameterCondition> ParameterConditions { get; set; } = new List<ParameterCondition>();
        /// <summary>
        /// Paging values have no default and start at 0.
        /// </summary>
        public int PageSize { get; set; }
        public int PageButtonCount { get; set; }
        public bool IsPersonal { get; set; }
        public GraphicTypeModel GraphicType { get; set; }
        public SeriesAppearance Measure { get; set; }
        public List<SeriesAppearance> Dimensions { get; set; } = new List<SeriesAppearance>();
        public AggregateFunction Aggregation { get; set; }
    }
}
