/*
 * Builds the read-only panel of an integration operation. The constructor copies the operation's
 * name and description onto the model, passes it to the other constructor, then adds one label for
 * the input components and one for the output components.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public partial class TemplateIntegrationOperationPanel
    {
        /// <summary>
        /// An integration's operation: its name and description, and the components of its input and
        /// output parameters, an empty list shown only when <paramref name="showEmptyBoxes"/> is set.
        /// </summary>
        public TemplateIntegrationOperationPanel(TemplateIntegrationOperationViewModel model, bool showEmptyBoxes) : this(Named(model))
        {
            AddComponents("ListIn", Resources.InputParameters, model.ListIn, 2, showEmptyBoxes);
            AddComponents("ListOut", Resources.OutputParameters, model.ListOut, 3, showEmptyBoxes);
        }

        /// <summary>
        /// Runs as the chained constructor's argument, so the name and description are on the model
        /// before that constructor gets it; the caller's model object itself is changed.
        /// </summary>
        private static TemplateIntegrationOperationViewModel Named(TemplateIntegrationOperationViewModel model)
        {
            model.OperationName = model.Operation.OperationName;
            model.Description = model.Operation.Description;
            return model;
        }

        private void AddComponents(string name, string label, List<IntegrationComponentDescriptorViewModel> components, int index, bool showEmptyBoxes)
        {
            // An empty list adds no property unless showEmptyBoxes is set, and then the label
            // shows an empty string; components named A and B show as "A, B".
            if (showEmptyBoxes || components.Count > 0)
                AddProperty(PropertiesHelper.CreateLabelProperty(name, label, Constants.GENERAL_GROUP_NAMES, index, ItemScope.ReadOnly, string.Join(", ", components.Select(c => c.DisplayName))));
        }
    }
}
