using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A custom form of a template, shown by its steps.
    /// </summary>
    public partial class TemplateCustomFormModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public bool IsReadOnly { get; set; }
        /// <summary>
        /// Components starts empty and is never null unless it is replaced.
        /// </summary>
        public List<string> Components { get; set; } = new List<string>();
        public bool IgnoreDebugInfo { get; set; }
        /// <summary>
        /// Template is a Guid kept apart from ContainerId, and nothing here ties the two together.
        /// </summary>
        public Guid Template { get; set; }
        public TemplateItemPropertiesModel Properties { get; set; } = new TemplateItemPropertiesModel();

        public TemplateItemType ItemType => TemplateItemType.CustomForm;
    }
}
