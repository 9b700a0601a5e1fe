/*
 * Lists step classes through a TemplateStepClassAction built from the gateway's ActionId.
 * Depending on the method, it queries by a package's id or with a VoidRequest.
 */
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;


namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
	public class TemplateStepClassActionGateway : BaseGateway
	{
		TemplateStepClassAction TemplateStepClassAction
		{
			get
			{
                return new TemplateStepClassAction(ActionId);
			}
		}

		public TemplateStepClassResponse GetTemplateStepClasses(SimplePackageRequestResponse req)
		{
            // Only PackageId is forwarded to the action.
            return TemplateStepClassAction.GetTemplateStepClassesByPackageId(req.PackageId);
		}

        public TemplateStepClassResponse GetStepClasses(VoidRequest req)
        {
            return TemplateStepClassAction.GetStepClasses(req);
        }
    }
}
