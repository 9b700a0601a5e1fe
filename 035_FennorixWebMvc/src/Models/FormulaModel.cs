using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A node of a KPI's formula: its operation, its value (a constant, or the column it reads),
    /// the value's data type and the formulas it operates on.
    /// </summary>
    public class FormulaModel
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public string DataType { get; set; }
        public KpiOperation Operation { get; set; }
        public List<FormulaModel> SubFormulas { get; set; } = new List<FormulaModel>();
    }
}
