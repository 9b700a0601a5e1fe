/*
 * Supplies template and template-version patterns from a TemplatePatternAction built from the
 * gateway's ActionId. Neither method uses its request argument.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplatePatternActionGateway : BaseGateway
    {
        TemplatePatternAction TemplatePatternAction
        {
            get
            {
                return new TemplatePatternAction(ActionId);
            }
        }

        public List<TemplateRequestResponse> GetTemplatePatterns(SimplePackageRequestResponse req)
        {
            // req is ignored; every caller gets the same resources-based list whatever package it
            // names.
            return TemplatePatternAction.GetTemplatePatternsFromResources();
        }

        public List<TemplateVersionRequestResponse> GetTemplateVersionPatterns(SimplePackageRequestResponse req)
        {
            // Also ignores req and calls the parameterless resources method.
            return TemplatePatternAction.GetTemplateVersionPatternsFromResources();
        }
    }
}
