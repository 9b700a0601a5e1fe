using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of the template lists.
    /// </summary>
    public class TemplateViewModel : ViewModel
    {
        public TemplateViewModel(ViewType viewType) : base(viewType)
        {
        }
    }
}
