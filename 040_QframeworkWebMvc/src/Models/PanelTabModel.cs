namespace Qframework.Web.Mvc.Models
{
    /// <summary>
    /// Tab Model, containing the name and order of the tab
    /// </summary>
    public class PanelTabModel
    {
        /// <summary>
        /// Name of the tab, required
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Name to be dislayed on the view, optional
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Order of the tab
        /// </summary>
        public int Order { get; set; }
    }
}
