using System.Collections.Generic;
using System.Linq;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// A server-built form: its groups by name, its properties, and how the panel behaves
    /// (collapse, save, header). Views render it group by group in tab order.
    /// </summary>
    public partial class SimpleFormModel
    {
        public Dictionary<string, FormGroupModel> Groups { get; set; } = new Dictionary<string, FormGroupModel>();
        public List<PropertyModel> Properties { get; set; } = new List<PropertyModel>();

        public virtual bool AllowCollapse { get; set; }
        public virtual bool AllowSave { get; set; }
        public virtual bool ShowExpanded { get; set; } = true;
        public virtual string HeaderIconClass { get; set; }
        public virtual string ModuleName { get; set; }
        public virtual string HeaderPropertyName { get; set; }

        /// <summary>
        /// Adds or replaces the group of that name.
        /// </summary>
        public FormGroupModel AddGroup(string name, int order, string description = null, bool showExpanded = true, bool isCollapsible = true, bool showBoxHeader = true, bool showInRightPanel = false)
        {
            var group = new FormGroupModel(order, name, description)
            {
                ShowExpanded = showExpanded,
                IsCollapsible = isCollapsible,
                ShowBoxHeader = showBoxHeader,
                ShowInRightPanel = showInRightPanel
            };
            Groups[name] = group;
            return group;
        }

        public void AddProperty(PropertyModel property)
        {
            Properties.Add(property);
        }

        public PropertyModel GetProperty(string name)
        {
            return Properties.FirstOrDefault(p => p.Name == name);
        }

        /// <summary>
        /// The properties of one group in tab order.
        /// </summary>
        public List<PropertyModel> GetGroupProperties(string groupName)
        {
            return Properties.Where(p => p.GroupName == groupName).OrderBy(p => p.TabOrder).ToList();
        }

        /// <summary>
        /// The groups in display order.
        /// </summary>
        public List<FormGroupModel> GetOrderedGroups()
        {
            return Groups.Values.OrderBy(g => g.Order).ToList();
        }
    }
}
