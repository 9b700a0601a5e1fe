using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Represents SQL Query Builder panel for the component.
    /// </summary>
    public class SqlQueryBuilderPanel : BPMPanel
    {
        public SqlQueryBuilderPanel(SqlQueryBuilderModel model)
        {
            ModelObject = model;
        }

        /// <summary>
        /// Gets the CSS class of the header icon.
        /// </summary>
        /// <value>
        /// The CSS class of the header icon.
        /// </value>
        public override string HeaderIconClass { get { return "fa-cog"; } }

        /// <summary>
        /// Gets the name of the action.
        /// </summary>
        /// <value>
        /// The name of the action.
        /// </value>
        public override string HeaderPropertyName { get { return "sqlQueryBuilder"; } }

        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        public override string ModuleName { get { return "SqlQueryBuilderPanel"; } }

        /// <summary>
        /// Gets the full path of the partial view.
        /// </summary>
        /// <value>
        /// The full the partial view.
        /// </value>
        public override string PartialView { get { return "Panels/SqlQueryBuilder"; } }
    }
}
