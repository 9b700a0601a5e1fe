using Qframework.Common;

namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// How a panel is laid out and whether it can be edited: the members the sites' panels set
    /// and override.
    /// </summary>
    public partial class SimpleFormModel
    {
        public virtual PanelType PanelType { get; set; }

        public virtual bool AllowSaveAndClean { get; set; }

        public virtual bool ShowHeader { get; set; } = true;

        /// <summary>
        /// The CSS class of the panel's header.
        /// </summary>
        public virtual string HeaderClass { get; set; }

        /// <summary>
        /// The partial view that renders the panel; empty for the default one.
        /// </summary>
        public virtual string PartialView { get; set; }

        /// <summary>
        /// Nothing can be saved, and every property is shown read-only.
        /// </summary>
        public virtual void SetReadOnlyMode()
        {
            AllowSave = false;
            AllowSaveAndClean = false;
            foreach (var property in Properties)
            {
                if (property.Scope != ItemScope.Hidden)
                {
                    property.Scope = ItemScope.ReadOnly;
                }
            }
        }
    }
}
