using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A list view: its type, package and owner, the columns it shows, its sort, filters and
    /// parameters, and its paging.
    /// </summary>
    public class ViewModel : IFilterExpressionModel
    {
        public ViewModel()
        {
        }

        public ViewModel(ViewType viewType)
        {
            ListType = viewType;
        }

        public Guid ListId { get; set; }
        public Guid PackageId { get; set; }
        public Guid ListOwner { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public ViewType ListType { get; set; }
        public bool IsPersonal { get; set; }
        public List<ColumnAppearanceModel> Columns { get; set; } = new List<ColumnAppearanceModel>();

        /// <summary>
        /// Columns read for each row beside those shown (the ids the page's links need).
        /// </summary>
        public List<string> ColumnsId { get; set; } = new List<string>();
        public List<SortCondition> SortConditions { get; set; } = new List<SortCondition>();
        public FilterExpressionModel FilterConditions { get; set; } = new FilterExpressionModel();
        public List<ParameterCondition> ParameterConditions { get; set; } = new List<ParameterCondition>();
        public int PageSize { get; set; }
        public int PageButtonCount { get; set; }
    }
}
