using System;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A custom form of a template, shown by its steps.
    /// </summary>
    public class TemplateCustomFormModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Url { get; set; }
        public bool IsReadOnly { get; set; }

        public TemplateItemType ItemType => TemplateItemType.CustomForm;
    }
}
