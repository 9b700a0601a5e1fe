using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The form a flow is started or edited with: the custom form, if any, the scope of its data and
    /// roles, and its validation mappings.
    /// </summary>
    [Serializable]
    public class FormConfigurationMessage
    {
        private List<string> validationMappings = new List<string>();

        public Guid CustomFormId { get; set; }

        public ScopeMessage Scope { get; set; }

        public List<string> ValidationMappings { get { return validationMappings; } set { validationMappings = value; } }
    }
}
