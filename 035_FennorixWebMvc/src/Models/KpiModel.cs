using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.ExpressionTree;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A KPI: the value its formula gives over a list, shown as its graphic with the ranges'
    /// colours.
    /// </summary>
    public class KpiModel : IFilterExpressionModel
    {
        public Guid Id { get; set; }
        public Guid PackageId { get; set; }
        public Guid KpiOwner { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsPersonal { get; set; }
        public KpiType KpiType { get; set; }
        public GraphicKpiType GraphicType { get; set; }
        public int Decimals { get; set; }
        public FormulaModel Formula { get; set; } = new FormulaModel { Operation = KpiOperation.Count };
        public List<RangeMessage> Ranges { get; set; } = new List<RangeMessage>();
        public FilterExpressionModel FilterConditions { get; set; } = new FilterExpressionModel();
    }
}
