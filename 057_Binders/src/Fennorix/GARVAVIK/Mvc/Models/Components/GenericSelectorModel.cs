using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.GARVAVIK.Mvc.Models.Components
{
    /// <summary>
    /// A box of picked items (at most MaxElements of them when it is above 0), which can be removed.
    /// </summary>
    public class GenericSelectorModel : PropertyModel
    {
        public int MaxElements { get; set; }

        public bool AllowMultipleElements { get; set; }

        public string Placeholder { get; set; }

        public bool RemoveAllowed { get; set; }

        public string ContainerCssClasses { get; set; }
    }
}
