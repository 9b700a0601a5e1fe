using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of the task lists.
    /// </summary>
    public class TaskViewModel : ViewModel
    {
        public TaskViewModel(ViewType viewType) : base(viewType)
        {
            // The ids the list page links each row by.
            ColumnsId = new List<string> { "FlowId", "FlowStepId", "FlowStepToId" };
        }
    }
}
