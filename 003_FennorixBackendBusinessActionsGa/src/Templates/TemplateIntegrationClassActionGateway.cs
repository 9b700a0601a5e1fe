/*
 * Returns the integration classes for a package by passing the whole package request to a
 * TemplateIntegrationClassAction. A new action is built from ActionId each time and its response
 * is returned unchanged.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Qframework.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateIntegrationClassActionGateway : BaseGateway
    {
        TemplateIntegrationClassAction TemplateIntegrationClassAction { get { return new TemplateIntegrationClassAction(ActionId); } }

        public TemplateIntegrationClassResponse GetTemplateIntegrationClasses(SimplePackageRequestResponse req)
        {
            return TemplateIntegrationClassAction.GetTemplateIntegrationClasses(req);
        }
    }
}
