using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Describes the model associated to the tool bar 
    /// </summary>
    public class SAMCenterPanel : SAMPanel
    {
        #region Constructors

        /// <summary>
        /// Intializes a new instance of <see cref="SAMCenterPanel"/>
        /// </summary>
        public SAMCenterPanel(string panelTitle)
        {
            // LeftCenter places this panel in the main area rather than the right side.
            PanelType = PanelType.LeftCenter;
            // Group is named "General" literally so it matches GeneralGroupName used by the title
            // property.
            AddGroup("General", 0, string.Empty, true, true, true, true);

            int tabOrder = 0;
            //Title form section
            AddTitleProperty(panelTitle, tabOrder++);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Adds the title property 
        /// </summary>
        /// <param name="title">The title text</param>
        /// <param name="tabOrder">The tab order</param>
        private void AddTitleProperty(string title, int tabOrder)
        {
            // Form scope shows the title only in the form view, not in the side panel.
            PropertyModel titleProperty = SAMPropertiesHelper.CreateLabelProperty("titleProperty", string.Empty, GeneralGroupName, tabOrder, ItemScope.Form, title, string.Empty, string.Empty);
            // Adds to the existing attribute dictionary, so it must already be non-null.
            titleProperty.HtmlAttributes.Add("class", "titleProperty");
            Properties.Add(titleProperty);
        }

        #endregion
    }
}
