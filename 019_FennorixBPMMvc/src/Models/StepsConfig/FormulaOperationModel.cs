using System;
using Fennorix.Steps.Configuration.Formula;

namespace Fennorix.BPM.Mvc.Models.StepsConfig
{
    /// <summary>
    /// A formula task's operation as its builder edits it: the item it sets and the kind of that item.
    /// </summary>
    public class FormulaOperationModel : Operation
    {
        public Guid Id { get; set; }

        public FormulaReturnItemType ReturnItemType { get; set; }
    }
}
