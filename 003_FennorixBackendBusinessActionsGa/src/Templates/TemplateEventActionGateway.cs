/*
 * Forwards template event handler queries to a TemplateEventAction rebuilt from ActionId on each
 * read. Both methods pass the whole package request through and return one
 * TemplateEventHandlerMessage, for the package's own handlers or its inherited ones.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateEventActionGateway : BaseGateway
    {
        TemplateEventAction TemplateEventAction { get { return new TemplateEventAction(ActionId); } }

        public TemplateEventHandlerMessage GetTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            return TemplateEventAction.GetTemplateEventHandlers(req);
        }

        public TemplateEventHandlerMessage GetInheritedTemplateEventHandlers(SimplePackageRequestResponse req)
        {
            return TemplateEventAction.GetInheritedTemplateEventHandlers(req);
        }
    }
}
