using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of the flow lists.
    /// </summary>
    public class FlowViewModel : ViewModel
    {
        public FlowViewModel(ViewType viewType) : base(viewType)
        {
            // The ids the list page links each row by.
            ColumnsId = new List<string> { "FlowId" };
        }
    }
}
