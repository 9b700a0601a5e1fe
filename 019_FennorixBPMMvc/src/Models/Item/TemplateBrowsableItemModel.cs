using System;

namespace Fennorix.BPM.Mvc.Models.Item
{
    /// <summary>
    /// A template item the pickers browse (a system role...): its id, name and description.
    /// </summary>
    public class TemplateBrowsableItemModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
    }
}
