/*
 * Builds the property panel for a template validation item. It adds the item type, id, header,
 * description and container properties, then a code editor property for the validation source
 * code. The editor is linked to a language property whose value comes from model.Info.Language,
 * and to a configuration path chosen by that same language. The editor's controls are shown in the
 * designer only on a BPMServer installation and never in the application.
 */
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Bpmn.Design;
using Fennorix.Bpmn.Utils;
using Fennorix.Common;
using Fennorix.Common.ExpressionParser;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TemplateValidationPanel : BPMPanel
    {
        public TemplateValidationPanel(TemplateValidationModel model, bool isReadOnly)
        {
            ModuleName = "BPSitePropertiesTemplateValidation";
            HeaderPropertyName = GlobalizationKeys.Name;
            HeaderIconClass = "bpmnTemplateValidation";

            AllowSave = !isReadOnly;

            AddHeaderGroupName();
            AddGeneralGroupName("", true);

            // The counter starts at 1 here: item type 1, id 2, description 3, container 4,
            // validation source 5; the header property takes no index.
            var counter = 1;
            this.AddValidationItemTypeProperty(counter++, model.ItemType);

            // General parameters
            AddIdProperty(model.Id, counter++);
            AddHeaderProperty(model.Name, ItemScope.Design);
            AddDescriptionProperty(model.Description, counter++);
            AddContainerProperty(model.ContainerId, counter++);
            AddValidationProperties(model, counter++);
        }

        private void AddValidationItemTypeProperty(int indexId, TemplateItemType type)
        {
            Properties.Add(BPMPropertiesHelper.CreateProperty("ItemTypeName", "", GlobalizationKeys.ValidationItemType, indexId, ItemScope.Property, type.ToString(), string.Empty));
        }

        private void AddValidationProperties(TemplateValidationModel model, int indexId)
        {
            // Only the code editor is added to Properties here; the language property is handed to
            // it rather than added on its own.
            CodeEditorModel error = this.AddSourceCode(model, CreateProgrammingLanguage(model, indexId), indexId);
            this.Properties.Add(error);
        }

        private CodeEditorModel AddSourceCode(TemplateValidationModel model, BPMPropertyModel programmingLanguage, int indexId)
        {
            const bool controlsVisibleInApplication = false;
            // This is true only when the installation type is BPMServer.
            bool controlsVisibleInDesigner = InstallationManager.Instance.GetInstallationType() == InstallationType.BPMServer;
            CodeEditorModel sourceCode = BPMPropertiesHelper.CreateTextCodeProperty(
                "SourceCode", string.Empty, GlobalizationKeys.ValidationItem, indexId, programmingLanguage, this.CreateConfigurationFilePath(model), ProgrammingLanguages.CSharp, ItemScope.Instantiation, controlsVisibleInApplication, model.Info.SourceCode, null, controlsVisibleInDesigner);
            // The editor's configuration path is set after creation.
            sourceCode.ConfigurationPath = ViewFieldKeys.ValidationTemplateSourceCodePath;
            return sourceCode;
        }

        private BPMPropertyModel CreateProgrammingLanguage(TemplateValidationModel model, int indexId)
        {
            // The property is created with C as its value, which is then overwritten with the
            // model's language, for example a non-C language on the model ends up as the stored
            // value.
            ClientScriptLanguage languageEnum = ClientScriptLanguage.C;
            BPMPropertyModel programmingLanguage = BPMPropertiesHelper.CreateProperty(ViewFieldKeys.ValidationTemplateSourceCodeType, string.Empty, GlobalizationKeys.ValidationItem, indexId, ItemScope.Property, languageEnum.ToString(), string.Empty);
            programmingLanguage.ConfigurationPath = ViewFieldKeys.ValidationTemplateSourceCodeTypePath;
            ClientScriptLanguage language = GetLanguage(model);
            programmingLanguage.Value = language.ToString();

            return programmingLanguage;
        }

        private string CreateConfigurationFilePath(TemplateValidationModel model)
        {
            // A C language selects "sqldialogs/SourceCode"; any other language selects
            // "sqldialogs/scriptedsourcecode".
            if (this.GetLanguage(model) == ClientScriptLanguage.C)
                return "sqldialogs/SourceCode";
            return "sqldialogs/scriptedsourcecode";
        }

        private ClientScriptLanguage GetLanguage(TemplateValidationModel model)
        {
            return model.Info.Language;
        }
    }
}
