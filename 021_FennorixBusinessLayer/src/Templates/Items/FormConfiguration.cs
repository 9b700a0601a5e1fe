using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// The form a version shows to start or edit a flow: its custom form, the scope of its data and
    /// roles (scope XML) and the validations it maps.
    /// </summary>
    public class FormConfiguration
    {
        private List<ValidationMapping> validationMappings = new List<ValidationMapping>();

        public FormConfiguration()
        {
        }

        /// <summary>
        /// With emptyScope the form starts with a scope that names no data, role or attachment (the
        /// inlet form a guest fills), rather than with none.
        /// </summary>
        public FormConfiguration(bool emptyScope)
        {
            if (emptyScope)
                Scope = "<ScopeMessage />";
        }

        public CustomForm CustomForm { get; set; }

        public string Scope { get; set; }

        public List<ValidationMapping> ValidationMappings { get { return validationMappings; } }
    }
}
