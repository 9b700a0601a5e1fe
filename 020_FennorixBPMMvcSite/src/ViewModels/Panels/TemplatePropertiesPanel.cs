/*
 * Extends the package properties panel for templates. The base constructor builds the shared
 * properties first; this constructor then appends a production-version selector and a
 * notify-error-flows checkbox at fixed positions. It also overrides the header icon and module
 * name.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    using Fennorix.BPM.Mvc.Models.SolutionTree;
    using Fennorix.BPM.Mvc.Site.Properties;
    using Fennorix.Common;
    using Qframework.Common;
    using Constants = Fennorix.Common.Constants;
    using Qframework.Web.Mvc;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using System.Collections.Generic;

    public class TemplatePropertiesPanel : PackagePropertiesPanel
    {
        public TemplatePropertiesPanel(TemplateModel model)
            : base(model)
        {
            // The dynamic combo loads its options through the REQUIRES_PRODUCTION_VERSIONS_CORE
            // action instead of a fixed list; its value is the current ProductionVersionId as
            // text. Position 6 is a literal, so it has to fit the positions the base panel already
            // uses.
            var productionVersionSelectorProperty =
                PropertiesHelper.CreateDynamicComboBoxProperty(name: Constants.PRODUCTION_VERSION_CORE,                 //name
                                                               label: $"{Resources.ProductionVersion}:",               //label
                                                               group: Constants.PROPERTIES_GENERAL_GROUP,              //group
                                                               action: Constants.REQUIRES_PRODUCTION_VERSIONS_CORE,    //action
                                                               position: 6,                                            //position
                                                               methodParameters: null,                                 //methodParameters
                                                               scope: ItemScope.Edit,                                  //scope
                                                               value: model.ProductionVersionId.ToString(),            //value
                                                               useCamelCase: false,                                    //useCamelCase
                                                               defaultTextValue: string.Empty);                        //defaultTextValue

            // methodParameters is passed as null and the template id is set here instead, so the
            // options request is scoped to this template.
            productionVersionSelectorProperty.Parameters = new List<string> { model.Id.ToString() };

            this.Properties.Add(productionVersionSelectorProperty);

            // This checkbox goes into the base panel's advanced group at the fixed position 9,
            // with its value taken from model.NotifyErrorFlows.
            this.Properties.Add(
                PropertiesHelper.CreateCheckBoxProperty(
                Constants.NOTIFY_ERROR_FLOWS_CORE,
                Resources.NotifyErrorFlows,
                this.AdvancedGroupName,
                9,
                ItemScope.Edit,
                model.NotifyErrorFlows,
                string.Empty));
        }

        /// <summary>
        /// Both overrides are expression-bodied, so they return the template constants on every
        /// read and have no backing field.
        /// </summary>
        public override string HeaderIconClass => Constants.TEMPLATE_PROPERTIES_ICON_CLASS;

        public override string ModuleName => Constants.TEMPLATE_PROPERTIES_CORE;
    }
}
