namespace Qframework.Web.Mvc.Models
{
    public partial class FormGroupModel
    {
        /// <summary>
        /// A group with how its box shows, in the order SimpleFormModel.AddGroup takes them.
        /// </summary>
        public FormGroupModel(int order, string name, string description, bool showExpanded, bool isCollapsible, bool showBoxHeader = true, bool showInRightPanel = false)
            : this(order, name, description)
        {
            ShowExpanded = showExpanded;
            IsCollapsible = isCollapsible;
            ShowBoxHeader = showBoxHeader;
            ShowInRightPanel = showInRightPanel;
        }
    }
}
