/*
 * Returns template parameters, either for a package or inherited ones, or a single parameter. Each
 * call hands the whole request to a TemplateParameterAction newly created from the gateway's
 * ActionId.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateParameterActionGateway : BaseGateway
    {
        /// <summary>
        /// Created on every read, so every gateway call gets a separate action.
        /// </summary>
        TemplateParameterAction TemplateParameterAction
        {
            get
            {
                return new TemplateParameterAction(ActionId);
            }
        }

        public List<TemplateParameterMessage> GetTemplateParameters(SimplePackageRequestResponse req)
        {
            return TemplateParameterAction.GetTemplateParameters(req);
        }

        public List<TemplateParameterMessage> GetInheritedTemplateParameters(SimplePackageRequestResponse req)
        {
            return TemplateParameterAction.GetInheritedTemplateParameters(req);
        }

        public TemplateParameterMessage GetTemplateParameter(TemplateParameterRequest req)
        {
            return TemplateParameterAction.GetTemplateParameter(req);
        }
    }
}
