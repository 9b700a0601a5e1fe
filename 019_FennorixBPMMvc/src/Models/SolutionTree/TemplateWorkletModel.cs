using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A worklet of a template: code its steps run, with its components.
    /// </summary>
    public partial class TemplateWorkletModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public bool IsReadOnly { get; set; }
        public List<string> Components { get; set; } = new List<string>();
        public bool IgnoreDebugInfo { get; set; }

        public TemplateItemType ItemType => TemplateItemType.Worklet;
    }
}
