/*
 * Adapts the template panel for a custom template. After AddTemplatePanel has added the pattern
 * combo and the checkbox, this constructor makes the TempId combo instance-scoped. Unless the
 * first pattern is a file template, it also fills Name and Description from that pattern. The
 * overrides make the parent package combo, built in the base constructor, use the SolutionTree
 * module with System scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.ViewModels.Translation;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class AddCustomTemplatePanel : AddTemplatePanel
    {
        public AddCustomTemplatePanel(Guid containerId, string parentName, string parentDescription,
            List<SimpleTemplatePatternModel> templatePatterns, bool createParentPackageDefaultValue)
            : base(containerId, parentName, parentDescription, templatePatterns, createParentPackageDefaultValue)
        {
            // Takes the first entry of the full list, not of the BPMN-only combo options. With an
            // empty list the base constructor builds an empty combo and First throws here.
            var templatePattern = templatePatterns.First();

            var extendConfigurations = Properties.Where(x => x.Name == BPMVisualTranslations.TempId).First();
            ((SimpleInteractionItemModel) extendConfigurations).Scope = ItemScope.Instance;

            if (templatePattern.Category != TemplateCategory.File)
            {
                ((SimpleInteractionItemModel) Properties.Where(x => x.Name == BPMVisualTranslations.Name).First()).Value
                    = templatePattern.Name;
                ((SimpleInteractionItemModel)
                 Properties.Where(x => x.Name == BPMVisualTranslations.Description).First())
                    .Value = templatePattern.Description;
            }
        }

        public override string ModuleName
        {
            get { return BPMVisualTranslations.SolutionTree; }
        }

        public override ItemScope DefaultContainerItemScope
        {
            get { return ItemScope.System; }
        }
    }
}
