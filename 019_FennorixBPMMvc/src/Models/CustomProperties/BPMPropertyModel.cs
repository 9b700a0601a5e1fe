using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A property of the designer's own controls (key/value mappings, tokenized text ...): which
    /// control draws it and whether it holds several values.
    /// </summary>
    public class BPMPropertyModel : Qframework.Web.Mvc.Models.SimpleInteractionItemModel
    {
        public CustomControlType CustomControlType { get; set; }

        public bool IsMultivalued { get; set; }

        public bool AddAllowed { get; set; }

        public bool RemoveAllowed { get; set; }

        /// <summary>
        /// Number of values the property holds.
        /// </summary>
        public virtual int GetValuesCount()
        {
            return 0;
        }
    }
}
