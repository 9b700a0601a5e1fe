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
        }
    }
}
