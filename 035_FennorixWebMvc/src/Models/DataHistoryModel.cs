using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A change of a flow datum: the step that made it, when, by whom, how, and the values it left.
    /// </summary>
    public class DataHistoryModel
    {
        public FlowStepModel Step { get; set; }
        public DateTime TimeModified { get; set; }
        public SimpleUserModel ModifiedBy { get; set; }
        public EditActions EditAction { get; set; }
        public List<DataInstanceValue> Instances { get; set; } = new List<DataInstanceValue>();
    }
}
