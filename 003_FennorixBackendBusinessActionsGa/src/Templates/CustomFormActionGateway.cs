/*
 * Forwards custom form requests to a CustomFormAction built from ActionId on each property read.
 * Both methods pass the whole package request through and return a single CustomFormMessage, for
 * the package's own forms or for its inherited forms.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;    
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class CustomFormActionGateway : BaseGateway
    {
        CustomFormAction CustomFormAction { get { return new CustomFormAction(ActionId); } }

        public CustomFormMessage GetCustomForms(SimplePackageRequestResponse req)
        {
            return CustomFormAction.GetCustomForms(req);
        }

        public CustomFormMessage GetInheritedCustomForms(SimplePackageRequestResponse req)
        {
            return CustomFormAction.GetInheritedCustomForms(req);
        }
    }
}
