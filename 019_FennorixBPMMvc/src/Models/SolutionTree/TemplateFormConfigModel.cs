using System;
using System.Collections.Generic;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A version's start or edit form: its custom form, the scope of the items it shows and the validations it runs.
    /// </summary>
    public class TemplateFormConfigModel
    {
        public TemplateCustomFormModel CustomForm { get; set; }

        public TemplateInteractionScopeModel Scope { get; set; }

        public List<Guid> ValidationMappings { get; set; } = new List<Guid>();
    }
}
