/*
 * Builds a save-capable panel that shows an integration operation's code. The constructor adds the
 * header and general groups, places the operation name in the header, puts the description at
 * position 0 and the code editor at position 1. The code editor wraps a read-only inner property,
 * and the operation's language is passed along with it.
 */
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using ItemScope = Qframework.Common.ItemScope;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template
{

    public class TemplateIntegrationOperationCodePanel : BPMPanel
    {
        public TemplateIntegrationOperationCodePanel(TemplateIntegrationOperationViewModel model)
        {
            PanelType = PanelType.PropertiesWithSave;
            AllowSave = true;
            HeaderPropertyName = "TemplateIntegrationOperationCode";

            AddHeaderGroupName();
            AddGeneralGroupName(string.Empty, false);

            var index = 0;
            AddHeaderProperty(model.OperationName, ItemScope.Required, false);
            // The description takes position 0 and the post-increment leaves index at 1 for the
            // code property.
            AddDescriptionProperty(model.Description, index++);

            CreateTemplateIntegrationOperationCodeProperty(model, index);
        }

        public override string ModuleName { get { return "TemplateIntegrationOperationCodePanel"; } }

        public override string HeaderIconClass { get { return "fa-puzzle-piece"; } }

        private void CreateTemplateIntegrationOperationCodeProperty(TemplateIntegrationOperationViewModel model, int index)
        {
            // The language is the enum member name of the model's OperationLanguage. It is passed
            // both to the inner property and to the code editor.
            var language = model.OperationLanguage.ToString();
            var id = "OperationCode";
            var name = Resources.Code;
            var value = string.Empty;

            // The inner property is read-only and gets an empty value. The operation's code goes
            // to the wrapping text-code property instead.
            var property = BPMPropertiesHelper.CreateProperty(id, name, Constants.GENERAL_GROUP_NAMES, index, ItemScope.ReadOnly, language, value);
            AddProperty(BPMPropertiesHelper.CreateTextCodeProperty(Resources.OperationCode, value, Constants.GENERAL_GROUP_NAMES, index++, property, language, ProgrammingLanguages.CSharp, ItemScope.Optional, true, model.OperationCode, null));
        }

    }
}
