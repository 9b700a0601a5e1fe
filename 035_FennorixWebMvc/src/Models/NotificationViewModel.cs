using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of the notification lists.
    /// </summary>
    public class NotificationViewModel : ViewModel
    {
        public NotificationViewModel(ViewType viewType) : base(viewType)
        {
        }
    }
}
