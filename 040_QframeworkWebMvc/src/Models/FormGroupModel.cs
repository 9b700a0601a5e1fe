using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A group of form properties: its order among the groups, name and description, and how the
    /// group box shows.
    /// </summary>
    public partial class FormGroupModel
    {
        public FormGroupModel()
        {
        }

        public FormGroupModel(int order, string name, string description = null)
        {
            Order = order;
            Name = name;
            Description = description;
        }

        public int Order { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string CssClass { get; set; }
        public bool ShowExpanded { get; set; } = true;
        public bool IsCollapsible { get; set; } = true;
        public bool ShowBoxHeader { get; set; } = true;
        public bool ShowInRightPanel { get; set; }
        public Dictionary<string, FormGroupModel> SubGroups { get; set; } = new Dictionary<string, FormGroupModel>();
    }
}
