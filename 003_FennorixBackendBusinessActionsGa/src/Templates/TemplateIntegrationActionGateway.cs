/*
 * Forwards integration queries to a TemplateIntegrationAction rebuilt from ActionId on each read.
 * Both methods pass the whole package request and return a single IntegrationMessage, for the
 * package's own integrations or its inherited integrations.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateIntegrationActionGateway : BaseGateway
    {
        TemplateIntegrationAction TemplateIntegrationAction { get { return new TemplateIntegrationAction(ActionId); } }

        public IntegrationMessage GetTemplateIntegrations(SimplePackageRequestResponse req)
        {
            return TemplateIntegrationAction.GetTemplateIntegrations(req);
        }

        public IntegrationMessage GetInheritedTemplateIntegrations(SimplePackageRequestResponse req)
        {
            return TemplateIntegrationAction.GetInheritedTemplateIntegrations(req);
        }
    }
}
