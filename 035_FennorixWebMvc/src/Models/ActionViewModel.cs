using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of the action lists.
    /// </summary>
    public class ActionViewModel : ViewModel
    {
        public ActionViewModel(ViewType viewType) : base(viewType)
        {
        }
    }
}
